namespace TstJWS.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("TstJWS.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static global::System.Drawing.Bitmap activation
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("activation", Culture); }
        }

        internal static global::System.Drawing.Bitmap loader_linear
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("loader_linear", Culture); }
        }

        internal static global::System.Drawing.Bitmap error64
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("error64", Culture); }
        }

        internal static global::System.Drawing.Bitmap ok64_2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ok64_2", Culture); }
        }

        internal static global::System.Drawing.Bitmap save
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save", Culture); }
        }

        internal static global::System.Drawing.Bitmap orange_error_icon_1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("orange_error_icon_1", Culture); }
        }

        internal static global::System.Drawing.Bitmap Solnoren_CheckMark
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Solnoren_CheckMark", Culture); }
        }

        internal static global::System.Drawing.Bitmap solnoren_loader
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("solnoren_loader", Culture); }
        }
    }
}
