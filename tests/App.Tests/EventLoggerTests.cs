using System;
using System.IO;
using TELSALIA.EventLogger;
using Xunit;

namespace App.Tests
{
    public class EventLoggerTests
    {
        [Fact]
        public void FileLogWritesItsEntriesToLogTxtInTheGivenFolder()
        {
            // A fresh folder for each run, so only this test's entry is read.
            string dir = Path.Combine(Path.GetTempPath(), "eventlogger-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            var log = new Log(dir, LogTarget.File, "app");
            log.Warning(new InvalidOperationException("outer", new Exception("inner cause")), "hand 1001 not loaded");

            Assert.Equal(LogTarget.File, log.LogTarget);
            string text;
            // ReadWrite sharing lets the file open while the log may still hold it for writing.
            using (var reader = new StreamReader(new FileStream(Path.Combine(dir, "log.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                text = reader.ReadToEnd();
            Assert.Contains("WARN", text);
            Assert.Contains("hand 1001 not loaded", text);
            Assert.Contains("inner cause", text);
        }
    }
}
