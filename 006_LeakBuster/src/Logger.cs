/*
 * Appends timestamped lines to LBLog.txt in the current working directory. LogIsOn gates every
 * write, and AdvancedLogIsOn additionally gates LogAdvanced. Any failure to open or write the file
 * is swallowed, so logging never throws to callers.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

public class Logger
{
    public static bool LogIsOn = true;
    public static bool AdvancedLogIsOn = false;
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Log(string msg)
    {
        WriteLog(msg, true);
        return;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void LogAdvanced(string msg)
    {
        if (AdvancedLogIsOn)
        {
            WriteLog(msg, true);
        }
        return;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void WriteLog(string o, bool p)
    {
        if (!LogIsOn)
        {
            return;
        }
        try
        {
            // A true second argument appends to the file instead of overwriting it, and the file
            // is reopened and closed for each line.
            StreamWriter oStreamWriter = new StreamWriter("LBLog.txt", p);
            DateTime dt = DateTime.Now;
            oStreamWriter.WriteLine("[" + dt.ToShortDateString() + " " + dt.ToLongTimeString() + "   " + o);
            oStreamWriter.Close();
        }
        catch (Exception)
        {

        }
        return;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Logger()
    {
    }
}
