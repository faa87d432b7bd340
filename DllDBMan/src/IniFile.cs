/*
 * Reads and writes keys in an INI-format file through the kernel32 profile-string functions. Every
 * call uses the path given at construction, and callers may change that path through the public
 * field.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace DllDBMan
{
    /******************************************************************************
    Class name     :   IniFile
    Description    :   Ini File Utils
    * *****************************************************************************/
    class IniFile
    {
        public string path;

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, System.Text.StringBuilder retVal, int size, string filePath);

        public IniFile(String INIPath)
        {
           path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, this.path);
        }

        public string IniReadValue(string Section, string Key)
        {
            System.Text.StringBuilder temp = new System.Text.StringBuilder(255);
            // At most 255 characters are returned, and longer values are cut short. If the section
            // or key is absent, the default "fail" comes back, so a missing key looks the same as
            // a stored value of "fail".
            GetPrivateProfileString(Section, Key, "fail", temp, 255, this.path);
            return temp.ToString();

        }
    }
}
