/*
 * Holds the compatibility code that Tools.IsCompatibleWithMain compares with the value stored in
 * the preference table, plus two strings read once from application settings when the type is
 * first used.
 */
namespace TstJWS.MoadianLib.Utils
{
    public class IConst
    {
        public const int COMPATIBILITY_CODE = 20001;
        public static readonly string LOGIN_REQ = TstJWS.Properties.Settings.Default.LOGIN_REQ;
        public static readonly string PASS_REQ = TstJWS.Properties.Settings.Default.PASS_REQ;
    }
}
