namespace TstJWS.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string l
        {
            get { return ((string)(this["l"])); }
            set { this["l"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double LAST_DL_VER
        {
            get { return ((double)(this["LAST_DL_VER"])); }
            set { this["LAST_DL_VER"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LAST_FOLDER
        {
            get { return ((string)(this["LAST_FOLDER"])); }
            set { this["LAST_FOLDER"] = value; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://portal.example/php-lib/moadian-login-request.php")]
        public string LOGIN_REQ
        {
            get { return ((string)(this["LOGIN_REQ"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://portal.example/php-lib/moadian-pass-request.php")]
        public string PASS_REQ
        {
            get { return ((string)(this["PASS_REQ"])); }
        }
    }
}
