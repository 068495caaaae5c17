using System.Collections;
using PokerHandStatistics;

namespace PlayerModels
{
    /// <summary>
    /// One seated player of a parsed hand. Position is the preflop acting order: 0 acts first,
    /// the last index is the big blind.
    /// </summary>
    internal class PlayerState
    {
        public string Name;
        public string HoleCards;
        public int Stack;
        public int Position;
        public float Range = 1f;
        public PokerHandStatistics.HandStatistics Statistics;
        public int BoardScore;

        /// <summary>True when the hand text carried a stats line for this player.</summary>
        public bool HasReliableStats()
        {
            return Statistics != null && Statistics.Vpip >= 0;
        }

        /// <summary>
        /// Classifies a player by the stats the player database holds for him: "unknown" without
        /// stats, else loose or tight by VPIP and passive or aggressive by PFR against VPIP.
        /// </summary>
        public static string GetPlayerType(Hashtable database, PlayerState player)
        {
            PokerHandStatistics.HandStatistics stats = player == null || database == null ? null : database[player.Name] as PokerHandStatistics.HandStatistics;
            if (stats == null || stats.Vpip < 0)
            {
                return "unknown";
            }
            string width = stats.Vpip >= 28 ? "loose" : "tight";
            return width + (stats.Pfr >= stats.Vpip / 2 ? "-aggressive" : "-passive");
        }
    }
}
