/*
 * Console entry that sets up a file log in the user's application-data folder, chooses the
 * database configuration, and returns the first current player ID. Init prefers PT4 database
 * configs and falls back to PT3 only when PT4 lists none. It assigns each config marked default to
 * LBSettings.CurrentDB. Main runs Init, ignores the returned ID, and waits for Enter.
 */
using System;
using System.IO;
using TELSALIA.EventLogger;
using LeakBuster.BL.Env;

namespace LeakBuster.BL
{
    /// <summary>
    /// Used to test the unit tests
    /// </summary>
    public class Test
    {
        public static string Init()
        {

            StaticLog.Log = new Log( Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RalroRel"), LogTarget.File, "log.txt");

            var dbs = AppEnv.Instance.Pt4Config.AllDatabases;
            if (dbs.Count == 0)
                dbs = AppEnv.Instance.Pt3Config.AllDatabases;

            
            foreach ( var config in dbs )
            {
                // If several configs are marked default, the last one wins. If none is, CurrentDB
                // is not set here.
                if ( config.IsDefault )
                {
                    LBSettings.CurrentDB = config;
                    Logger.Log("We are connecting to " + config);
                }

            }


            // This needs CurrentDB to be set, so it must come after the loop.
            var _playerIDs = AppEnv.Instance.GetCurrentRepository().GetCurrentPlayerIds();

            // Returns an empty string when the repository reports no player IDs.
            if (_playerIDs.Count == 0)
                return string.Empty;
            return _playerIDs[0];
        }



        public static void Main(string[] args)
        {
            Init();
            
            Console.ReadLine();
        }
    }
}
