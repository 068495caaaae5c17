using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reads and writes one ini file ([section] lines and key=value lines). Section and key names are
/// matched without regard to case; a missing file, section or key reads as "".
/// </summary>
public class IniFile
{
    private readonly string path;

    public IniFile(string path)
    {
        this.path = path;
    }

    public string IniReadValue(string section, string key)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
            return "";
        string current = null;
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
                current = line.Substring(1, line.Length - 2).Trim();
            else if (current != null && current.Equals(section, StringComparison.OrdinalIgnoreCase) && line.IndexOf('=') > 0
                && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                return line.Substring(line.IndexOf('=') + 1).Trim();
        }
        return "";
    }

    public void IniWriteValue(string section, string key, string value)
    {
        List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        string current = null;
        int sectionEnd = -1;
        for (int i = 0; i < lines.Count; i++)
        {
            string line = lines[i].Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
                current = line.Substring(1, line.Length - 2).Trim();
            else if (current != null && current.Equals(section, StringComparison.OrdinalIgnoreCase) && line.IndexOf('=') > 0
                && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                lines[i] = key + "=" + value;
                File.WriteAllLines(path, lines);
                return;
            }
            if (current != null && current.Equals(section, StringComparison.OrdinalIgnoreCase))
                sectionEnd = i + 1;
        }
        if (sectionEnd < 0)
        {
            lines.Add("[" + section + "]");
            sectionEnd = lines.Count;
        }
        lines.Insert(sectionEnd, key + "=" + value);
        File.WriteAllLines(path, lines);
    }
}
