using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The program's error log: Write appends a dated entry to errors.log beside the program; AddTempListNode
/// keeps an entry in the list of this session's errors.
/// </summary>
internal static class ErrorLog
{
    internal static readonly List<string> TempList = new List<string>();

    internal static string FilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errors.log");

    internal static void AddTempListNode(string text)
    {
        TempList.Add(text);
    }

    internal static void Write(string text)
    {
        File.AppendAllText(FilePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text + Environment.NewLine);
    }
}
