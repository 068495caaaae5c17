/*
 * Appends timestamped lines to a log file and creates its directory first if it is missing.
 */
using System;

using System.IO;
using SwhgXoAbe4fFDBcub5V;

namespace PokerLogging
{
    class Logger
    {
        static bool firstWrite = true;
        public static void WriteEntry(string message, bool append)
        {
            // The first write of the process truncates the file and every later write appends,
            // whatever value the caller passes.
            append = !firstWrite;
            if (!Directory.Exists(StringTable.Get(259370)))
            {
                Directory.CreateDirectory(StringTable.Get(259382));
            }

            var txt = new StreamWriter(StringTable.Get(259394), append);
            DateTime now = DateTime.Now;
            // Each line is the date, the time and then the message, joined by fixed separators
            // from the string table.
            txt.WriteLine(StringTable.Get(259422) + now.ToShortDateString() + StringTable.Get(259428) + now.ToLongTimeString() + StringTable.Get(259434) + message);
            txt.Close();
            firstWrite = false;
        }
    }

}
