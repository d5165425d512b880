using System;
using System.IO;

namespace VNDBUtils
{
    /// <summary>
    /// Reads values from an INI file of [Section] headers and Key=Value lines
    /// </summary>
    public class VNIniMgr
    {
        private string m_sFile;

        public VNIniMgr(string sFile)
        {
            m_sFile = sFile;
        }

        /// <summary>
        /// Gets the value of a key in a section, "" where the section or the key is missing
        /// </summary>
        public string Read(string sKey, string sSection)
        {
            string sCurrentSection = null;

            foreach (string sRawLine in File.ReadAllLines(m_sFile))
            {
                string sLine = sRawLine.Trim();
                int iEquals = sLine.IndexOf('=');

                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    sCurrentSection = sLine.Substring(1, sLine.Length - 2).Trim();
                }
                else if (iEquals > 0 && string.Equals(sCurrentSection, sSection, StringComparison.OrdinalIgnoreCase)
                         && string.Equals(sLine.Substring(0, iEquals).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                {
                    return sLine.Substring(iEquals + 1).Trim();
                }
            }

            return "";
        }
    }
}
