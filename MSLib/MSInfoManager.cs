/*
 * Keeps key=value settings in an INI-style text file in a settable folder. Reads and writes share
 * one lock and re-read the whole file on each call, so nothing is cached but the folder path. A
 * write rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MSLib.MSInfo
{
    /// <summary>
    /// The install folder and its settings file, MSInfo.ini, read and written by section and key.
    /// </summary>
    public static class MSInfoManager
    {
        public const string CommonSession = "Common";
        public const string LogSession = "Log";
        public const string RecordSession = "Record";
        public const string IniFileName = "MSInfo.ini";

        private static object m_Lock = new object();
        private static string m_strPath = AppContext.BaseDirectory;

        /// <summary>The install folder, always ending with a separator.</summary>
        public static string Path
        {
            get { return m_strPath; }
            // Appends "/" unless the value already ends with it; for example, "data" becomes
            // "data/".
            set { m_strPath = value.EndsWith("/") ? value : value + "/"; }
        }

        public static string IniPath
        {
            get { return Path + IniFileName; }
        }

        /// <summary>The value of key in section, or "" when either is missing.</summary>
        public static string IniReadValue(string section, string key)
        {
            lock (m_Lock)
            {
                string strSection = null;
                if (!File.Exists(IniPath))
                    return "";
                // The section is the last header line seen. Lines before any header have a null
                // section and match no named section.
                foreach (string line in File.ReadAllLines(IniPath))
                {
                    string strLine = line.Trim();
                    if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                        strSection = strLine.Substring(1, strLine.Length - 2);
                    else if (strSection == section && strLine.IndexOf('=') > 0 && strLine.Substring(0, strLine.IndexOf('=')).Trim() == key)
                        return strLine.Substring(strLine.IndexOf('=') + 1).Trim();
                }
                return "";
            }
        }

        /// <summary>Sets key in section, adding either when missing.</summary>
        public static void IniWriteValue(string section, string key, string value)
        {
            lock (m_Lock)
            {
                List<string> lines = File.Exists(IniPath) ? new List<string>(File.ReadAllLines(IniPath)) : new List<string>();
                // Only the first header whose trimmed text matches is used.
                int nSection = lines.FindIndex(l => l.Trim() == "[" + section + "]");
                if (nSection < 0)
                {
                    lines.Add("[" + section + "]");
                    lines.Add(key + "=" + value);
                }
                else
                {
                    int nEnd = nSection + 1;
                    // The scan stops at the next header or the end of the file. When the key is
                    // found, its line is replaced and nEnd is left on it.
                    while (nEnd < lines.Count && !lines[nEnd].Trim().StartsWith("["))
                    {
                        string strLine = lines[nEnd].Trim();
                        if (strLine.IndexOf('=') > 0 && strLine.Substring(0, strLine.IndexOf('=')).Trim() == key)
                        {
                            lines[nEnd] = key + "=" + value;
                            break;
                        }
                        nEnd++;
                    }
                    // When the key is missing, it goes last in its section. With "[Record]",
                    // "A=1", "[Log]", writing B puts "B=…" at index 2, before "[Log]".
                    if (nEnd == lines.Count || lines[nEnd].Trim().StartsWith("["))
                        lines.Insert(nEnd, key + "=" + value);
                }
                File.WriteAllLines(IniPath, lines);
            }
        }
    }
}
