using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace POS
{
    /// <summary>
    /// 配置文件(Set.Ini)读写
    /// </summary>
    public static class API
    {
        public static string sIniFile = "";
        public static string strServer = "";
        public static int dTime;

        /// <summary>
        /// 读取INI文件中的值，节或键不存在时返回空串
        /// </summary>
        public static string IniReadValue(string section, string key, string iniFile)
        {
            if (!File.Exists(iniFile))
                return "";
            string sSection = "";
            foreach (string line in File.ReadAllLines(iniFile, Encoding.Default))
            {
                string s = line.Trim();
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    sSection = s.Substring(1, s.Length - 2).Trim();
                    continue;
                }
                int i = s.IndexOf('=');
                if (i > 0 && string.Equals(sSection, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(s.Substring(0, i).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return s.Substring(i + 1).Trim();
            }
            return "";
        }

        /// <summary>
        /// 写入INI文件，节或键不存在时新增
        /// </summary>
        public static void IniWriteValue(string section, string key, string value, string iniFile)
        {
            List<string> lines = new List<string>();
            if (File.Exists(iniFile))
                lines.AddRange(File.ReadAllLines(iniFile, Encoding.Default));
            string sSection = "";
            int iSectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string s = lines[i].Trim();
                if (s.StartsWith("[") && s.EndsWith("]"))
                {
                    sSection = s.Substring(1, s.Length - 2).Trim();
                    if (string.Equals(sSection, section, StringComparison.OrdinalIgnoreCase))
                        iSectionEnd = i + 1;
                    continue;
                }
                if (!string.Equals(sSection, section, StringComparison.OrdinalIgnoreCase))
                    continue;
                iSectionEnd = i + 1;
                int j = s.IndexOf('=');
                if (j > 0 && string.Equals(s.Substring(0, j).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = key + "=" + value;
                    File.WriteAllLines(iniFile, lines.ToArray(), Encoding.Default);
                    return;
                }
            }
            if (iSectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                iSectionEnd = lines.Count;
            }
            lines.Insert(iSectionEnd, key + "=" + value);
            File.WriteAllLines(iniFile, lines.ToArray(), Encoding.Default);
        }

        public static void IniWriteString(string section, string key, string value, string iniFile)
        {
            IniWriteValue(section, key, value, iniFile);
        }

        public static void IniWriteValueEn(string section, string key, string value, string iniFile)
        {
            IniWriteValue(section, key, value, iniFile);
        }
    }
}
