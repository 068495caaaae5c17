/*
 * Tests the database layer against the tracker configuration in stubs/trackerdb and a local
 * PostgreSQL server: the database list read from the config named in the settings, loading players
 * and hands, connection handling, saving the chosen database, culture-independent statistic
 * settings and the conversion of a hand row. The static constructor sends the program's settings
 * folder to a fresh temporary folder and finds the tracker folder by walking up from the test
 * binaries. WriteSettings serializes an LBSettings that names the tracker configs;
 * UseStandInDatabase writes it and makes the config's default database current. The tests share
 * the static LBSettings.CurrentDB, so each test sets the one it needs first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml.Serialization;
using LeakBuster.BL;
using LeakBuster.BL.Enums;
using LeakBuster.BL.Env;
using Npgsql;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Part 006 against the stand-in tracker database (stubs/trackerdb, started by .ci/run or
    /// stubs/trackerdb/start.sh). The settings folder is moved to a temporary ApplicationData.
    /// </summary>
    public class LeakBusterTests
    {
        /// <summary>
        /// Set once by the static constructor and used by every test that names a tracker config
        /// file.
        /// </summary>
        static readonly string TrackerDir;

        static LeakBusterTests()
        {
            // A new folder per run under XDG_CONFIG_HOME keeps the program's settings away from
            // any real ones and from earlier runs.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N")));
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory ends with a separator, and GetDirectoryName on such a path returns the
            // same folder, so the separator is trimmed before each step up.
            while (!File.Exists(Path.Combine(dir, "stubs", "trackerdb", "cnfgtool.ini")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            TrackerDir = Path.Combine(dir, "stubs", "trackerdb");
        }

        /// <summary>The settings file the program reads (LoadOrDefault), pointing at the tracker configs.</summary>
        static void WriteSettings(string pt3ConfigPath, string pt4ConfigPath)
        {
            var settings = new LBSettings { PT3ConfigPath = pt3ConfigPath, PT4ConfigPath = pt4ConfigPath };
            // The file name comes from resource string 13734, the same name GetLastSelectedDB
            // reads in the saved-database test.
            using (var writer = new StreamWriter(LBSettings.GetDataFolder() + ResourceStrings.Messages.GetString(13734)))
                new XmlSerializer(typeof(LBSettings)).Serialize(writer, settings);
        }

        /// <summary>The default database of the stand-in config becomes the current one.</summary>
        static DBInfo UseStandInDatabase()
        {
            WriteSettings(Path.Combine(TrackerDir, "cnfgtool.ini"), Path.Combine(TrackerDir, "pt4.ini"));
            // The config's database marked as default becomes current; Single fails if the config
            // has no default or more than one.
            DBInfo db = new Pt3ConfigImpl.Pt3IniConfig().AllDatabases.Single(d => d.IsDefault);
            LBSettings.CurrentDB = db;
            return db;
        }

        [Fact]
        public void DatabaseListComesFromTheTrackerConfigNamedInTheSettings()
        {
            WriteSettings(Path.Combine(TrackerDir, "cnfgtool.ini"), null);

            List<DBInfo> dbs = new Pt3ConfigImpl.Pt3IniConfig().AllDatabases;

            // Both databases of the config come back in file order, and only the first is marked
            // default.
            Assert.Equal(new[] { "trackerdb", "trackerdb_old" }, dbs.Select(d => d.Database));
            Assert.Equal(new[] { true, false }, dbs.Select(d => d.IsDefault));
            Assert.All(dbs, d => Assert.Equal(PokerSystemType.PT3, d.PokerSystemType));
            Assert.Equal("127.0.0.1", dbs[0].HostName);
            Assert.Equal("5432", dbs[0].Port);
            Assert.Equal("tracker", dbs[0].UserId);
        }

        [Fact]
        public void NoTrackerConfigFoundGivesNoDatabases()
        {
            // A path that does not exist gives a null config path and an empty list, not an
            // exception.
            WriteSettings(Path.Combine(TrackerDir, "missing", "cnfgtool.ini"), null);
            var config = new Pt3ConfigImpl.Pt3IniConfig();

            Assert.Null(config.GetConfigPath());
            Assert.Empty(config.AllDatabases);
        }

        [Fact]
        public void PlayersInAHandComeFromTheDatabase()
        {
            UseStandInDatabase();
            // The per-player stats query is hidden (98124); stats already cached are reused.
            foreach (var key in new[] { "1Hero", "2Villain", "3Fish" })
                Player.statsCache[key] = new PlayerStatistics.PlayerStats();

            // Hand 1001 has three players in the database, and hand 1003 has none, which gives an
            // empty list.
            List<Player> players = Player.LoadPlayersInHand(1001);

            Assert.Equal(new[] { "1 Hero", "2 Villain", "3 Fish" }, players.Select(p => p.Player_ID + " " + p.PlayerName).OrderBy(s => s));
            Assert.Empty(Player.LoadPlayersInHand(1003));
        }

        [Fact]
        public void AllPlayersComeFromTheDatabase()
        {
            UseStandInDatabase();

            List<Player> players = AppEnv.Instance.GetCurrentRepository().GetAllPlayers();

            // The fourth player sits on another site, 200, so all players are listed whatever site
            // they play on.
            Assert.Equal(new[] { "1 Hero 100", "2 Villain 100", "3 Fish 100", "4 HeroAlias 200" },
                players.Select(p => p.Player_ID + " " + p.PlayerName + " " + p.PokerSite_ID).OrderBy(s => s));
        }

        [Fact]
        public void HarnessConnectsToTheDefaultDatabaseAndStopsAtTheHiddenPlayerQuery()
        {
            WriteSettings(Path.Combine(TrackerDir, "cnfgtool.ini"), Path.Combine(TrackerDir, "pt4.ini"));

            // The query that finds the current player's id is a hidden string (105828).
            var e = Assert.Throws<PostgresException>(() => Test.Init());

            Assert.Equal("42601", e.SqlState);
            Assert.Equal("trackerdb", LBSettings.CurrentDB.Database);
            Assert.Equal(PokerSystemType.PT3, LBSettings.CurrentDB.PokerSystemType);
            string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RalroRel", "log.txt");
            Assert.True(File.Exists(log));
        }

        [Fact]
        public void ChosenDatabaseIsSavedInTheSettingsFileAndReadBack()
        {
            var db = new DBInfo(PokerSystemType.PT3) { UserFriendlyName = "Main", HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "d", IsDefault = true };

            // Setting CurrentDB saves it under resource name 13686; the copy onto name 13734 is
            // what GetLastSelectedDB then reads.
            LBSettings.CurrentDB = db;
            // Save and load name the settings file with two hidden strings (13686, 13734): one file.
            string folder = LBSettings.GetDataFolder();
            File.Copy(folder + ResourceStrings.Messages.GetString(13686), folder + ResourceStrings.Messages.GetString(13734), true);
            DBInfo read = LBSettings.GetLastSelectedDB();

            // The read record must compare equal to the saved one and keep its friendly name,
            // password and default mark.
            Assert.True(read == db);
            Assert.Equal("Main", read.UserFriendlyName);
            Assert.Equal("p", read.Pass);
            Assert.True(read.IsDefault);
        }

        [Fact]
        public void ConnectionRefusedReachesTheCaller()
        {
            // Port 0 asks the system for a free port; stopping the listener right after leaves
            // nothing listening there, so the connection is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = port.ToString(), UserId = "tracker", Pass = "tracker", Database = "trackerdb" };

            var e = Assert.ThrowsAny<NpgsqlException>(() => AppEnv.Instance.GetCurrentRepository().GetAllPlayers());

            // The refusal reaches the caller as an NpgsqlException whose inner exception is the
            // SocketException.
            Assert.IsType<SocketException>(e.InnerException);
        }

        [Fact]
        public void HandsAreNotLoadedWhenASizeCheckedDataFileIsMissing()
        {
            UseStandInDatabase();

            // With the database set but a size-checked data file absent, reading the hands throws
            // FileNotFoundException instead of returning a partial list.
            Assert.Throws<FileNotFoundException>(() => LeakBusterModule.PTData.SelectedPlayerHands);
        }

        [Fact]
        public void FailedStatementsCloseTheirConnection()
        {
            UseStandInDatabase();
            var db = new PostgresConnection();

            // A statement on a missing table does not throw here, and the connection is closed
            // afterwards.
            db.ExecNonQuery("delete from no_such_table");
            Assert.Equal(System.Data.ConnectionState.Closed, db.Connection.State);
            // A failed query gives a DataSet with no tables and again leaves the connection
            // closed.
            Assert.Empty(db.GetData("select * from no_such_table").Tables);
            Assert.Equal(System.Data.ConnectionState.Closed, db.Connection.State);
        }

        [Fact]
        public void StatisticSettingsReadTheirDecimalPointInAnyCulture()
        {
            string[] names = { "LBI", "LBIH", "LBIL", "OptHigh1", "OptLow1", "OptHigh2", "OptLow2", "ScrHigh1", "ScrLow1", "ScrHigh2", "ScrLow2", "Multi1H", "Multi1L", "Multi2H", "Multi2L" };
            // Every named setting holds "1.5" with a decimal point, and GradesOrder lists VPIP so
            // that a VPIP section is loaded.
            string xml = "<LeakBuster><Statistic STAT='GradesOrder'><Configuration Name='UserIndicators' Value='a,b,c,VPIP'/></Statistic><Statistic STAT='VPIP'>"
                + string.Concat(names.Select(n => "<Configuration Name='" + n + "' Value='1.5'/>")) + "<Configuration Name='IdealRanges1' Value='0.25~0.5_1.5'/></Statistic></LeakBuster>";
            string appDirectory = LBSettings.appDirectory;
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // appDirectory is static, so the file is written to the temp folder and both the
                // folder and the culture are put back in finally.
                LBSettings.appDirectory = Path.GetTempPath();
                LeakBuster.Localization.SettingsLoader.EncryptToFile(Path.Combine(LBSettings.appDirectory, "statistics.dat"), xml);
                // German culture uses a comma as the decimal separator, so a culture-bound parse
                // would misread "1.5".
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");

                var vpip = (ConfigSection)LeakBuster.Localization.SettingsLoader.LoadSettings(false)["VPIP"];

                Assert.Equal(1.5, vpip.LBI);
                Assert.Equal(1.5, vpip.Multi2L);
                // "0.25~0.5_1.5" loads as one range from 0.5 to 1.5.
                Assert.Equal(new[] { 0.5, 1.5 }, vpip.IdealRanges1.Single());
            }
            finally
            {
                LBSettings.appDirectory = appDirectory;
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DatabaseNameIsNotChangedByEachConnection()
        {
            LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "HoldemManager" };

            // Only the second connection is checked: its connection string gets the database name
            // with "_2" added, while CurrentDB.Database keeps the name unchanged.
            new PostgresConnection();
            var second = new PostgresConnection();

            Assert.Equal("HoldemManager", LBSettings.CurrentDB.Database);
            Assert.Equal("HoldemManager_2", new NpgsqlConnectionStringBuilder(second.Connection.ConnectionString).Database);
        }

        [Fact]
        public void ConvertedHandKeepsTheStreetsAndRuleResultsOfTheRow()
        {
            var row = new HM2PlayerHand_DB();
            // Each string field is set to "" so the conversion does not meet a null string.
            foreach (FieldInfo f in typeof(HM2PlayerHand_DB).GetFields().Where(f => f.FieldType == typeof(string)))
                f.SetValue(row, "");
            // With a big blind of 1, a turn bet of 50 percent is not an overbet and a river bet of
            // 150 percent is.
            row.amt_bb = 1;
            row.val_t_bet_made_pct = 50;
            row.val_r_bet_made_pct = 150;
            // Flop: one pair with one hole card, top pair (3), kicker strength 2.
            row.flg_f_1pair = true;
            row.val_f_hole_cards_used = 1;
            row.id_f_hand_strength = 3;
            row.id_f_kicker_strength = 2;
            // A preflop raiser, who also put money in voluntarily, at a zoom table.
            row.cnt_p_raise = 1;
            row.flg_vpip = true;
            row.limit_name = "NL Zoom";

            HM2PlayerHand hand = row.ConvertToHM2Hand();

            Assert.False(hand.DidTurnOverbet);
            Assert.True(hand.DidRiverOverbet);
            Assert.Equal(MadeHandType.TopPairGoodKicker, hand.FlopMadeHandValue);
            // No turn flags are set, so the turn's made-hand value stays Unknown.
            Assert.Equal(MadeHandType.Unknown, (MadeHandType)hand.TurnMadeHandValueInt);
            // The conversion builds 19 step-8 filter results for the hand.
            Assert.Equal(19, hand.Step8Filters.Count);
            Assert.Equal("PFR", hand.Action);
            // The "Zoom" in the limit name turns the hold'em game into its zoom variant.
            Assert.Equal(GameType.HoldemNLZoom, hand.HandPokerGame);
            // All in (enum_allin not "f") on a preflop raise: the first street without actions is the all-in street.
            row.actionPreflop = "R";
            Assert.Equal(StreetType.Flop, row.ConvertToHM2Hand().StreetWentAllIn);
        }
    }
}
