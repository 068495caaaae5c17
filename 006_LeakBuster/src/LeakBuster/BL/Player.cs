/*
 * Represents a player and, through the current repository's Postgres queries, loads the players
 * seated in a hand along with basic stats for each. LoadPlayersInHand reads name and ID rows,
 * closes its reader and connection, then fills Stats from a static cache. On a cache miss it calls
 * LoadBasicStats. LoadBasicStats turns raw action counts into percentages and an aggression
 * factor.
 */
using System.Collections.Generic;
using Npgsql;
using LeakBuster.BL.Env;
using PlayerStatistics;

namespace LeakBuster.BL
{
    public class Player
    {
        /// <summary>
        /// Process-wide and never cleared. Its key is the ID followed by the name, so ID 42 with
        /// name "Bob" gives "42Bob".
        /// </summary>
        internal static Dictionary<string, PlayerStats> statsCache = new Dictionary<string, PlayerStats>();

        private string _PlayerName;
        /// <summary>
        /// Stays 0 until assigned from a query row.
        /// </summary>
        private int _Player_ID = 0;
        private short _PokerSite_ID;
        internal PlayerStats Stats;

        public List<Player> AliasPlayers { get; set; }

        public int CashHands { get; set; }

        public int Icon { get; set; }

        public bool IconLoaded { get; set; }

        public bool NotesLoaded { get; set; }

        public short OptimizationStatus { get; set; }

        public string PlayerName
        {
            get
            {
                return this._PlayerName;
            }
            set { this._PlayerName = value; }
        }

        public string PlayerNameAndSiteIdentifier { get; }

        public List<PlayerNote> PlayerNotes { get; set; }

        public override string ToString()
        {
            return this.PlayerName;
        }

        public int Player_ID
        {
            get { return this._Player_ID; }
            set { this._Player_ID = value; }
        }

        public PokerSiteType PokerSite { get; }

        public short PokerSite_ID
        {
            get { return this._PokerSite_ID; }
            set { this._PokerSite_ID = value; }
        }

        public int TourneyHands { get; set; }

        internal static List<Player> LoadPlayersInHand(int _handID)
        {
            var dbConn = new PostgresConnection();
            string _QueryString = AppEnv.Instance.GetCurrentRepository().QueryGetPlayersInHand(_handID);

            NpgsqlDataReader dReader = dbConn.f_OlDbReader(_QueryString);
            var _PlayersInHand = new List<Player>();

            while (dReader.Read())
            {
                var _player = new Player();
                _player.PlayerName = dReader["player_name"].ToString();
                // int.Parse throws on a null or non-numeric player_id, which aborts the whole
                // load.
                _player.Player_ID = int.Parse(dReader["player_id"].ToString());

                _PlayersInHand.Add(_player);
            }

            // All rows are collected first, so this reader and connection are closed before
            // LoadBasicStats opens its own.
            dReader.Close();

            dbConn.Close();

            foreach (var player in _PlayersInHand)
            {
                // The name is part of the key, so the same ID under a different name is queried
                // and cached separately.
                if (statsCache.ContainsKey(player.Player_ID + player.PlayerName))
                {
                    player.Stats = statsCache[player.Player_ID + player.PlayerName];
                }
                else
                {
                    player.Stats = LoadBasicStats(player.Player_ID);
                    statsCache.Add(player.Player_ID + player.PlayerName, player.Stats);
                }
            }

            return _PlayersInHand;
        }

        internal static PlayerStats LoadBasicStats(int _playerID)
        {
            var _playerStats = new PlayerStats();

            string _queryString = AppEnv.Instance.GetCurrentRepository().QueryGetBasicStatsForPlayer(_playerID);

            var dbConn = new PostgresConnection();
            NpgsqlDataReader dReader = dbConn.f_OlDbReader(_queryString);

            // With several rows, each row that has hands overwrites the previous values and the
            // last one wins. With no rows, every stat stays at 0.
            while (dReader.Read())
            {
                int tmpVal = 0;
                // Null or non-numeric values become 0 here rather than throwing.
                int h = int.TryParse(dReader["num_of_hands"].ToString(), out tmpVal) ? tmpVal : 0;
                int f = int.TryParse(dReader["flop_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int t = int.TryParse(dReader["turn_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int r = int.TryParse(dReader["raise_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int c = int.TryParse(dReader["call_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int b = int.TryParse(dReader["bet_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int ck = int.TryParse(dReader["check_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int cb = int.TryParse(dReader["conhand_plays"].ToString(), out tmpVal) ? tmpVal : 0;
                int bk = int.TryParse(dReader["blindbetsize0s"].ToString(), out tmpVal) ? tmpVal : 0;
                int bm = int.TryParse(dReader["blindbetsize1s"].ToString(), out tmpVal) ? tmpVal : 0;
                int bq = int.TryParse(dReader["blindbetsize2s"].ToString(), out tmpVal) ? tmpVal : 0;

                // A hand count of 0 leaves every stat at 0 and avoids dividing by zero.
                if (h > 0)
                {
                    _playerStats.HandCount = h;
                    // VpipPercent is flop_plays over hands. For example, 50 of 200 hands gives 25.
                    _playerStats.VpipPercent = (float)f / h * 100;
                    _playerStats.PfrPercent = (float)t / h * 100;
                    // Computed as raises over calls. With no calls it stays 0. For example, 3
                    // raises and 12 calls gives 25.
                    if (c != 0)
                        _playerStats.ThreeBetPercent = (float)r / (float)c * 100;
                    // The bet, check and conhand counts are summed, cast to float, and divided by
                    // the three blindbetsize counts. For example, 30 over 10 gives 3.0 rather than
                    // an integer quotient.
                    if ((bk + bm + bq) != 0)
                        _playerStats.AggressionFactor = (float)(b + ck + cb) / (bk + bm + bq);
                }
            }

            dReader.Close();
            dbConn.Close();

            return _playerStats;
        }
    }
}
