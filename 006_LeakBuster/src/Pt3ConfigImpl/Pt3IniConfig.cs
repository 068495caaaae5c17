/*
 * Finds the PokerTracker 3 data folder, builds the path of cnfgtool.ini inside it, and reads the
 * database connection entries listed there. AllDatabases triggers Init on its first read. Init
 * asks GetConfigPath, which calls GetPokerSystemDataPath, and when a path exists it loads entries
 * through ReadDatabasesFromIni, which asks GetConfigPath again, so the whole folder search runs
 * twice. GetPokerSystemDataPath tries a chain of search methods in order, each only while no file
 * has been found yet. A config path that is found is saved into LBSettings, and the last search
 * method reads it back.
 */
using System;
using System.Collections.Generic;
using LeakBuster.BL;
using LeakBuster.BL.Enums;
using LeakBuster.BL.Env.Configs;

namespace Pt3ConfigImpl
{
    internal class Pt3IniConfig : BaseConfig
    {
        /// <summary>
        /// Null until the first Init; after that it holds a list, possibly empty, which
        /// AllDatabases does not reload.
        /// </summary>
        private List<DBInfo> allDatabases;
        public override List<DBInfo> AllDatabases
        {
            get
            {
                // Only a null list triggers loading, so an empty result from a failed search is
                // kept as well.
                if (allDatabases == null)
                    Init();

                return allDatabases;
            }
        }
        public override void Init()
        {
            // With no config file the list becomes empty rather than null, which stops
            // AllDatabases from calling Init on every read.
            if (GetConfigPath() == null)
            {
                allDatabases = new List<DBInfo>();
                return;
            }

            LoadDatabases();
        }

        private void LoadDatabases()
        {
            // Replaces any earlier list, so calling Init again reloads from the file.
            this.allDatabases = this.ReadDatabasesFromIni();
        }

        private List<DBInfo> ReadDatabasesFromIni()
        {
            List<DBInfo> ret = new List<DBInfo>();
            try
            {
                IniFile iniFile = new IniFile(this.GetConfigPath());

                // Entries are numbered from 1 and read until the first DNScnf key that gives an
                // empty string; e.g. with DNScnf1 and DNScnf2 set and DNScnf3 blank, two DBInfo
                // entries are built. A gap in the numbering ends the list there.
                for (int i = 1; !iniFile.IniReadValue("Configuration", string.Format("DNScnf{0}", i)).Equals(""); i++)
                {
                    // Each field comes from the key with the same index i; IsDefault is true only
                    // for the exact text "1".
                    DBInfo db = new DBInfo(PokerSystemType.PT3)
                    {
                        HostName = iniFile.IniReadValue("Configuration", string.Format("DNSHostName{0}", i)),
                        Database = iniFile.IniReadValue("Configuration", string.Format("DNSdatabase{0}", i)),
                        UserId = iniFile.IniReadValue("Configuration", string.Format("DNSUserName{0}", i)),
                        Pass = iniFile.IniReadValue("Configuration", string.Format("DNSPassword{0}", i)),
                        Port = iniFile.IniReadValue("Configuration", string.Format("DNSPort{0}", i)),
                        IsDefault = iniFile.IniReadValue("Configuration", string.Format("DNSDefault{0}", i)) == "1",
                        UserFriendlyName = iniFile.IniReadValue("Configuration", string.Format("DNSSourceName{0}", i))
                    };
                    ret.Add(db);
                }
            }
            catch (Exception e)
            {
                // Any exception stops the reading; entries added before it stay in ret and are
                // returned.
                Logger.Log("Error while enumerating all Pt3 clients by opening pt3 config file:" + e);
            }

            return ret;
        }

        public override String GetConfigPath()
        {
            try
            {
                Logger.Log("Getting folder path for PokerTracker 3 configuration started");
                // The data path comes back as a folder ending in a backslash, or null.
                String pokerSystemDataPath = GetPokerSystemDataPath();
                Logger.Log("PokerTracker 3 configuration path is: " + (pokerSystemDataPath ?? "Not found!"));
                if (pokerSystemDataPath == null)
                    return null;
                // Adds a backslash only when the folder lacks one, e.g. both "D:\PT3" and
                // "D:\PT3\" give "D:\PT3\cnfgtool.ini".
                string configPath = pokerSystemDataPath + (pokerSystemDataPath.EndsWith("\\") ? "" : "\\") + "cnfgtool.ini";
                if (System.IO.File.Exists(configPath))
                {
                    Logger.Log("A valid PokerTracker 3 configuration file found at:" + configPath);
                    // Each successful lookup loads the settings, stores the config path and saves
                    // them, so the last search method in GetPokerSystemDataPath can fall back to
                    // it later.
                    LBSettings lbs = new LBSettings().LoadOrDefault();
                    lbs.PT3ConfigPath = configPath;
                    lbs.Save();
                    return configPath;
                }
            }
            catch (Exception ee)
            {
                Logger.Log("Exception occured while trying to find PokerTracker 3 configuration file:" + ee);
            }
            // Reached when the data path is null, the file is missing, or an exception was caught.
            Logger.Log("The PokerTracker 3 configuration file doesn't exists on local machine");
            return null;
        }

        public override String GetPokerSystemDataPath()
        {
            //
            // Use different methods to find the pokertracker path
            //


            string _3ExePuts_exe = "WrpThrTrPT3.exe";
            // The drive letter is the only part of the path that the loops below change; the rest
            // stays fixed.
            char startingChar = 'c';
            String _3ExePutsExePath = String.Format(@"{0}:\{1}\{2}", startingChar, _3ExePuts_exe, @"777Build\3ExePutsExecutable\3ExePutsWrapper\bin\x86\Release\WrpThrTrPT3.exe");

            try
            {
                //Try1
                try
                {
                    Logger.Log("Trying to find registerd pokertracker path via local build folders");
                    // Walks drive letters from c upward until the file exists or z has been tried;
                    // e.g. a file on e: is found after checking c, d and e. If none match, the
                    // path is left pointing at z:.
                    while (!System.IO.File.Exists(_3ExePutsExePath))
                    {
                        if (startingChar >= 'z')
                            break;
                        startingChar = (char)(((int)startingChar) + 1);
                        _3ExePutsExePath = String.Format(@"{0}:\{1}\{2}", startingChar, _3ExePuts_exe, @"777Build\3ExePutsExecutable\3ExePutsWrapper\bin\x86\Release\WrpThrTrPT3.exe");
                    }
                    // The same drive scan is repeated for a second fixed path before falling
                    // through to the later methods.
                    if (!System.IO.File.Exists(_3ExePutsExePath))
                    {
                        Logger.Log("PokerTracker 3 path not found, moving to the next search method");
                        Logger.Log("Trying to find registerd pokertracker path via PokerTracker 3 build folders");
                        _3ExePuts_exe = "PokerTracker3.exe";
                        startingChar = 'c';
                        _3ExePutsExePath = String.Format(@"{0}:\{1}\{2}", startingChar, _3ExePuts_exe, @"777Build\PokerTracker3\bin\x86\Release\PokerTracker3.exe");
                        while (!System.IO.File.Exists(_3ExePutsExePath))
                        {
                            if (startingChar >= 'z')
                                break;
                            startingChar = (char)(((int)startingChar) + 1);
                            _3ExePutsExePath = String.Format(@"{0}:\{1}\{2}", startingChar, _3ExePuts_exe, @"777Build\PokerTracker3\bin\x86\Release\PokerTracker3.exe");
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Log("Exception while trying to find poker tracker path via local build folders: " + e.ToString());
                }
                //Try2
                if (!System.IO.File.Exists(_3ExePutsExePath))
                {
                    Logger.Log("PokerTracker 3 path not found, moving to the next search method");
                    Logger.Log("Trying to find registerd pokertracker path via ProgramFiles enviroment");
                    try
                    {
                        // Only builds the path; whether it exists is checked by the condition of
                        // the next block.
                        _3ExePutsExePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\PO Vision\Ignition Poker TRACKER\WrpThrTrPT3.exe";
                    }
                    catch (Exception e)
                    {
                        Logger.Log("Exception while trying to find poker tracker path via ProgramFiles: " + e);
                    }
                }
                //Try3
                if (!System.IO.File.Exists(_3ExePutsExePath))
                {
                    Logger.Log("PokerTracker 3 path not found, moving to the next search method");
                    Logger.Log("Trying to find registerd pokertracker path via CurrentUser");
                    _3ExePutsExePath = null;
                    try
                    {
                        // If the key is missing, OpenSubKey returns null and the GetValueNames
                        // call throws, which the catch below logs.
                        String[] valueNames = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\POVision\\Ignition Poker TRACKER\\Client", false).GetValueNames();
                        foreach (String s in valueNames)
                        {
                            if (s.ToLower().EndsWith("wrpthrtrpt3.exe"))
                            {
                                _3ExePutsExePath = s.Substring(0, s.LastIndexOf("\\") + 1);
                                _3ExePutsExePath = null;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log("Exception while trying to find poker tracker path via CurrentUser: " + e.ToString());
                    }
                }
                //Try4
                if (!System.IO.File.Exists(_3ExePutsExePath))
                {
                    Logger.Log("PokerTracker 3 path not found, moving to the next search method");
                    Logger.Log("Trying to find registerd pokertracker path via RegistryLocalMachine");
                    _3ExePutsExePath = null;
                    try
                    {
                        // Opens the key read-only; a missing key leaves the path null.
                        Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\ExePuts\\PokerTracker3 2\\", false);
                        if (regKey != null)
                        {
                            // A missing ApplicationPath value makes GetValue return null and
                            // ToString throw, so the catch logs it and the path stays null.
                            String regKeyValue = regKey.GetValue("ApplicationPath").ToString();
                            // Joins the folder and the executable name with exactly one backslash
                            // between them.
                            _3ExePutsExePath = regKeyValue + (regKeyValue.EndsWith("\\") ? "" : "\\") + "WrpThrTrPT3.exe";
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log("Exception while trying to find poker tracker path via RegistryLocalMachine: " + e.ToString());
                    }

                    if (_3ExePutsExePath != null && System.IO.File.Exists(_3ExePutsExePath))
                        Logger.Log("The PokerTracker 3 path found via RegistryLocalMachine is: " + _3ExePutsExePath);
                }
                //Try5
                if (!System.IO.File.Exists(_3ExePutsExePath))
                {
                    Logger.Log("PokerTracker 3 path not found, moving to the next search method");
                    Logger.Log("Trying to find registerd pokertracker path via 64 bit RegistryLocalMachine");
                    _3ExePutsExePath = null;

                    try
                    {
                        // Opens the key to read only (false), so a caller without write rights on
                        // it can read it too.
                        Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\ExePuts\\PokerTracker3 2\\", false);
                        if (regKey != null)
                        {
                            String regKeyValue = regKey.GetValue("ApplicationPath").ToString();
                            _3ExePutsExePath = regKeyValue + (regKeyValue.EndsWith("\\") ? "" : "\\") + "WrpThrTrPT3.exe";
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log("Exception while trying to find poker tracker path via RegistryLocalMachine: " + e.ToString());
                    }

                    if (_3ExePutsExePath != null && System.IO.File.Exists(_3ExePutsExePath))
                        Logger.Log("The PokerTracker 3 path found via RegistryLocalMachine is: " + _3ExePutsExePath);
                }
                //    Try6
                if (!System.IO.File.Exists(_3ExePutsExePath))
                {
                    Logger.Log("PokerTracker 3 path not found, moving to the next search method");
                    Logger.Log("Trying to find registerd pokertracker path via CurrentUserRegistry");
                    _3ExePutsExePath = null;

                    try
                    {
                        // Same lookup as the two LocalMachine blocks, but under the current user's
                        // hive and a different key.
                        Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\ExePuts\\PokerTracker3\\client", false);
                        if (regKey != null)
                        {
                            String regKeyValue = regKey.GetValue("ApplicationPath").ToString();
                            _3ExePutsExePath = regKeyValue + (regKeyValue.EndsWith("\\") ? "" : "\\") + "WrpThrTrPT3.exe";
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Log("Exception while trying to find poker tracker path via RegistryLocalMachine: " + e.ToString());
                    }

                    if (_3ExePutsExePath != null && System.IO.File.Exists(_3ExePutsExePath))
                        Logger.Log("The PokerTracker 3 path found via RegistryLocalMachine is: " + _3ExePutsExePath);
                }

                //    Try7
                if (_3ExePutsExePath == null || !System.IO.File.Exists(_3ExePutsExePath))
                {
                    LBSettings lbs = new LBSettings().LoadOrDefault();

                    // Falls back to the config path saved by GetConfigPath; that is the ini file
                    // itself, so the code below turns it into its folder.
                    if (lbs.PT3ConfigPath != null && lbs.PT3ConfigPath.Length > 0 && System.IO.File.Exists(lbs.PT3ConfigPath))
                    {
                        _3ExePutsExePath = lbs.PT3ConfigPath;
                        Logger.Log("The PokerTracker 3 path found via xml lbsettings file is:" + lbs.PT3ConfigPath);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception not caught inside one of the search methods lands here and leaves
                // the path as it was when it was thrown.
                Logger.Log("Exception while trying to find poker tracker path:" + e.ToString());
            }

            // Keeps the path only if it names an existing folder or file; otherwise the result is
            // null.
            if (!System.IO.Directory.Exists(_3ExePutsExePath) && !System.IO.File.Exists(_3ExePutsExePath))
            {
                _3ExePutsExePath = null;
            }
            else
            {
                // The folder of a found file (the tracker's program or its config file), with a
                // trailing backslash.
                if (System.IO.File.Exists(_3ExePutsExePath))
                    _3ExePutsExePath = System.IO.Path.GetDirectoryName(_3ExePutsExePath);
                // Path.GetDirectoryName gives no trailing backslash, so one is added here; a path
                // that was already a directory may have one already.
                if (!_3ExePutsExePath.EndsWith(@"\"))
                    _3ExePutsExePath = _3ExePutsExePath + (_3ExePutsExePath.EndsWith("\\") ? "" : "\\");
            }
            Logger.Log("PokerTrack 3 installation path is: " + (_3ExePutsExePath == null ? "not found!" : "found at " + _3ExePutsExePath));
            return _3ExePutsExePath;
        }
    }
}
