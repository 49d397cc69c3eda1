/*
 * Reads and writes key=value pairs in an INI file, re-reading the whole file on each call. FindKey
 * locates a key inside a section, ignoring case. WriteString either replaces that key's line or
 * inserts the key at the end of its section, creating the section if needed, and then rewrites the
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DesktopiCalendar.Kernel
{
    /// <summary>
    /// 读写 ini 文件（托管实现）
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            List<string> lines = ReadLines();
            int i = FindKey(lines, section, key);
            // The value is everything after the first '=', trimmed, so "Port = 80" gives "80"; a
            // missing file or key gives defaultValue.
            return i < 0 ? defaultValue : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        public void WriteString(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int i = FindKey(lines, section, key);
            if (i >= 0)
            {
                // Rewrites the whole line, so the original spacing around '=' is not kept.
                lines[i] = key + "=" + value;
            }
            else
            {
                int start = lines.FindIndex(l => IsSection(l, section));
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int end = start + 1;
                // Scans to the next section header; the key is inserted before it, after the
                // section's last line.
                while (end < lines.Count && !lines[end].Trim().StartsWith("["))
                    end++;
                lines.Insert(end, key + "=" + value);
            }
            File.WriteAllLines(path, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        private static bool IsSection(string line, string section)
        {
            return string.Equals(line.Trim(), "[" + section + "]", StringComparison.OrdinalIgnoreCase);
        }

        //返回 key 所在行，没有时返回 -1
        private static int FindKey(List<string> lines, string section, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                // A header line switches the section state, so only keys between the matching
                // header and the next header count, and the first match wins.
                if (line.StartsWith("["))
                    inSection = IsSection(line, section);
                else if (inSection && line.Contains("=") && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
