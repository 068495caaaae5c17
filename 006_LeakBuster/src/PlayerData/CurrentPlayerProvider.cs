/*
 * Tracks the current player through an INI file at the path given by the app's config, and maps
 * that player to database ids. The constructor sets the table, column and schema names that the
 * base repository uses. GetCurrentPlayerName and GetCurrentPlayerIds read the stored screen name
 * and site, and ChangeCurrentPlayer writes them.
 */
using LeakBuster.BL.Env;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Npgsql;
using System.Data;
using LeakBuster.BL;
using PokerHandStats;


namespace PlayerData
{
    internal class CurrentPlayerProvider : PostgresHandRepository
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurrentPlayerProvider()
        {
            // Initialization is requested first, so it has run before any of the resource strings
            // below are read.
            AppBootstrap.Bootstrap.EnsureInitialized();
            SetHandIdColumn(ResourceStrings.Messages.GetString(24848));
            SetHandTable(ResourceStrings.Messages.GetString(24890));
            SetPlayerColumn(ResourceStrings.Messages.GetString(24914));
            SetPlayerTable(ResourceStrings.Messages.GetString(24976));
            SetSchemaName(ResourceStrings.Messages.GetString(25034));
            SetGameIdColumn(ResourceStrings.Messages.GetString(25092));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetCurrentPlayerHasPosTable()
        {
            return ResourceStrings.Messages.GetString(25130);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GetCurrentPlayerName()
        {
            // Any exception from reading the INI is logged and the method falls through to return
            // an empty string. GetCurrentPlayerIds has no such catch.
            try
            {
                IniFile ini = new IniFile(AppEnv.Instance.Pt4Config.GetConfigPath());
                // The stored value is returned only when the first read is non-empty; the value is
                // then read a second time.
                if (!ini.IniReadValue(ResourceStrings.Messages.GetString(25144), ResourceStrings.Messages.GetString(25162)).Equals(""))
                {
                    return ini.IniReadValue(ResourceStrings.Messages.GetString(25186), ResourceStrings.Messages.GetString(25204));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ResourceStrings.Messages.GetString(25228) + ex);
            }
            return "";
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<String> GetCurrentPlayerIds()
        {
            IniFile ini = new IniFile(AppEnv.Instance.Pt4Config.GetConfigPath());
            // An empty first value ends the lookup with an empty list, before any database
            // connection is opened.
            if (ini.IniReadValue(ResourceStrings.Messages.GetString(25246), ResourceStrings.Messages.GetString(25264)).Equals(""))
            {
                return new List<String>();
            }
            List<String> listToReturn = new List<String>();
            String currentScreenName = ini.IniReadValue(ResourceStrings.Messages.GetString(25288), ResourceStrings.Messages.GetString(25306));
            String currentSite = ini.IniReadValue(ResourceStrings.Messages.GetString(25330), ResourceStrings.Messages.GetString(25348));

            PostgresConnection con = new PostgresConnection();
            con.Connection.Open();

            int siteId;
            // A site filter is added only when the stored site parses as an int. For example, "3"
            // is formatted into the filter, while "" or "abc" gives no filter.
            String currentSiteFilter = string.IsNullOrEmpty(currentSite) || !int.TryParse(currentSite, out siteId) ? "" : string.Format(ResourceStrings.Messages.GetString(25376), siteId);

            // Single quotes are doubled, so O'Neil becomes O''Neil and stays one SQL string
            // literal.
            string s = string.Format(ResourceStrings.Messages.GetString(25414), currentScreenName.Replace("'", "''"), currentSiteFilter);
            NpgsqlDataReader drOuter = con.f_OlDbReader(s);
            // Only the first matching row is used. If nothing matches, the reader and connection
            // are closed and the empty list is returned.
            if (drOuter.Read())
            {
                listToReturn.Add(drOuter[ResourceStrings.Messages.GetString(25540)].ToString());
                drOuter.Close();
            }else
            {
                drOuter.Close();
                con.Close();
                return listToReturn;
            }
            // The second query is keyed on that first id, so the list holds that id followed by
            // every id this query returns.
            s = string.Format(ResourceStrings.Messages.GetString(25562), listToReturn[0]);
            drOuter = con.f_OlDbReader(s);
            while (drOuter.Read())
            {
                listToReturn.Add(drOuter[ResourceStrings.Messages.GetString(25678)].ToString());
            }
            drOuter.Close();
            con.Close();

            foreach (String s1 in listToReturn)
            {
                Logger.Log(ResourceStrings.Messages.GetString(25700) + s1);
            }

            return listToReturn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ChangeCurrentPlayer(Player o)
        {
            // Writes to the same config path that both readers open; the site id is stored as its
            // decimal string.
            IniFile ini = new IniFile(AppEnv.Instance.Pt4Config.GetConfigPath());
            ini.IniWriteValue(ResourceStrings.Messages.GetString(25724), ResourceStrings.Messages.GetString(25742), o.PlayerName);
            ini.IniWriteValue(ResourceStrings.Messages.GetString(25766), ResourceStrings.Messages.GetString(25784), o.PokerSite_ID.ToString());
        }

    }
}
