using System.Collections;
using System.Collections.Generic;

namespace CardTables
{
    /// <summary>
    /// Card rank tables: ranks low to high ("2" = 0 ... "A" = 12), and the 52 card indices the
    /// range tables use (rank + 13 * suit, suits in the order h, d, c, s).
    /// </summary>
    internal static class RankTables
    {
        public static string[] RankNames = { "2", "3", "4", "5", "6", "7", "8", "9", "T", "J", "Q", "K", "A" };
        public static List<string> RankOrder = new List<string>(RankNames);
        public static Hashtable RankValues = new Hashtable();
        public static char[] CardRanks = new char[52];
        public static char[] CardSuits = new char[52];

        static RankTables()
        {
            Initialize();
        }

        public static void Initialize()
        {
            RankValues.Clear();
            for (int i = 0; i < 13; i++)
            {
                RankValues[RankNames[i]] = i;
            }
            for (int card = 0; card < 52; card++)
            {
                CardRanks[card] = RankNames[card % 13][0];
                CardSuits[card] = "hdcs"[card / 13];
            }
        }
    }
}
