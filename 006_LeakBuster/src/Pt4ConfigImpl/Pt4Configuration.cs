using System;
using System.Collections.Generic;
using System.IO;
using LeakBuster.BL;
using LeakBuster.BL.Env.Configs;

namespace Pt4ConfigImpl
{
    /// <summary>
    /// PokerTracker 4 configuration: its ini file (the current player's name and site, read by the
    /// repositories) is the one the settings name in PT4ConfigPath. No PT4 database list is read
    /// anywhere, so AllDatabases is empty and Test.Init falls back to the PokerTracker 3 list.
    /// </summary>
    internal class Pt4Configuration : BaseConfig
    {
        private List<DBInfo> allDatabases;

        public override List<DBInfo> AllDatabases
        {
            get
            {
                if (allDatabases == null)
                    Init();
                return allDatabases;
            }
        }

        public override void Init()
        {
            allDatabases = new List<DBInfo>();
        }

        /// <summary>
        /// The ini file named by the settings, or null when it is not set or does not exist.
        /// </summary>
        public override String GetConfigPath()
        {
            string configPath = new LBSettings().LoadOrDefault().PT4ConfigPath;
            return !string.IsNullOrEmpty(configPath) && File.Exists(configPath) ? configPath : null;
        }

        public override String GetPokerSystemDataPath()
        {
            string configPath = GetConfigPath();
            return configPath == null ? null : Path.GetDirectoryName(configPath);
        }
    }
}
