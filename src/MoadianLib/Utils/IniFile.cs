/*
 * Reads a single value from an INI file with the ini-parser library, looking up the section and
 * then the key. SHARED_FILE is a fixed path callers can pass in.
 */
using IniParser;
using IniParser.Model;

namespace TstJWS.MoadianLib.Utils
{
    class IniFile
    {
        public static readonly string SHARED_FILE = "C:\\solnoren_shared.ini";//This is the file to create / read

        public static string ReadString(string filename, string key, string section)
        {
            FileIniDataParser iniParser = new FileIniDataParser();
            IniData data = iniParser.ReadFile(filename);
            return data[section][key];
        }
    }
}
