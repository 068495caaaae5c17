using System;
using System.Collections.Generic;

namespace IntCards
{
    /// <summary>
    /// Int cards and hand values for the deal-by-deal equity: a card holds its rank bit
    /// (1 &lt;&lt; 16+rank), its suit bit (4096 s, 8192 h, 16384 d, 32768 c), its rank (bits 8-11) and
    /// the rank's prime (low bits). A hand value runs from 1 (royal flush) to 7462 (7-5-4-3-2), so
    /// the lower value is the stronger hand.
    /// </summary>
    internal static class CardUtils
    {
        private static readonly int[] Primes = { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37, 41 };
        private static readonly int[] SuitBits = { 32768, 16384, 8192, 4096 };
        private static readonly Dictionary<long, short> Values = BuildValues();
        private static readonly Random random = new Random();

        public static int MakeCard(int rank, int suitBit)
        {
            return Primes[rank] | (rank << 8) | suitBit | (1 << (16 + rank));
        }

        public static void FillDeck(int[] deck)
        {
            int n = 0;
            foreach (int suit in SuitBits)
            {
                for (int rank = 0; rank < 13; rank++)
                {
                    deck[n++] = MakeCard(rank, suit);
                }
            }
        }

        /// <summary>Index of the card in the deck, or -1.</summary>
        public static int FindCard(int rank, int suitBit, int[] deck)
        {
            return Array.IndexOf(deck, MakeCard(rank, suitBit));
        }

        /// <summary>Shuffles the deck behind its first fixedCount cards.</summary>
        public static void Shuffle(int[] deck, int fixedCount)
        {
            lock (random)
            {
                for (int i = deck.Length - 1; i > fixedCount; i--)
                {
                    int j = random.Next(fixedCount, i + 1);
                    int swap = deck[i];
                    deck[i] = deck[j];
                    deck[j] = swap;
                }
            }
        }

        public static int GetRank(int card)
        {
            return (card >> 8) & 0xF;
        }

        public static int GetSuit(int card)
        {
            return card & 0xF000;
        }

        public static short EvaluateFive(int[] cards)
        {
            return Evaluate(cards, 5);
        }

        public static short EvaluateSix(int[] cards)
        {
            return Evaluate(cards, 6);
        }

        public static short EvaluateSeven(int[] cards)
        {
            return Evaluate(cards, 7);
        }

        /// <summary>The best value among every five of the first count cards.</summary>
        internal static short Evaluate(IList<int> cards, int count)
        {
            short best = short.MaxValue;
            int[] five = new int[5];
            for (int a = 0; a < count; a++)
                for (int b = a + 1; b < count; b++)
                    for (int c = b + 1; c < count; c++)
                        for (int d = c + 1; d < count; d++)
                            for (int e = d + 1; e < count; e++)
                            {
                                five[0] = cards[a]; five[1] = cards[b]; five[2] = cards[c]; five[3] = cards[d]; five[4] = cards[e];
                                bool flush = (five[0] & five[1] & five[2] & five[3] & five[4] & 0xF000) != 0;
                                int[] ranks = new int[5];
                                for (int i = 0; i < 5; i++)
                                {
                                    ranks[i] = GetRank(five[i]);
                                }
                                // A card dealt twice can give a "flush" with a paired rank or five of
                                // a rank: such a five is no hand and is skipped.
                                short value;
                                if (Values.TryGetValue(Key(ranks, flush), out value) && value < best)
                                {
                                    best = value;
                                }
                            }
            return best;
        }

        /// <summary>
        /// The hand's category (0 high card ... 8 straight flush) times 13^5 plus its ranks in
        /// order of weight (count first, then rank); a straight counts only its top card.
        /// </summary>
        internal static long Key(int[] ranks, bool flush)
        {
            int[] counts = new int[13];
            foreach (int rank in ranks)
            {
                counts[rank]++;
            }
            List<int> order = new List<int>();
            for (int n = 4; n >= 1; n--)
                for (int rank = 12; rank >= 0; rank--)
                    if (counts[rank] == n)
                        order.Add(rank);
            if (order.Count == 0)
            {
                // Five of one rank: no hand, and no value has this key.
                return -1;
            }
            int top = -1;
            if (order.Count == 5)
            {
                if (order[0] - order[4] == 4)
                {
                    top = order[0];
                }
                else if (order[0] == 12 && order[1] == 3)
                {
                    top = 3;
                }
            }
            int category;
            if (top >= 0)
            {
                category = flush ? 8 : 4;
                order = new List<int> { top };
            }
            else if (counts[order[0]] == 4) category = 7;
            else if (counts[order[0]] == 3) category = counts[order[1]] == 2 ? 6 : 3;
            else if (flush) category = 5;
            else if (counts[order[0]] == 2) category = counts[order[1]] == 2 ? 2 : 1;
            else category = 0;
            long key = category;
            for (int i = 0; i < 5; i++)
            {
                key = key * 13 + (i < order.Count ? order[i] : 0);
            }
            return key;
        }

        // Every distinct five-card hand, strongest first, numbered from 1.
        private static Dictionary<long, short> BuildValues()
        {
            SortedSet<long> keys = new SortedSet<long>();
            int[] r = new int[5];
            for (r[0] = 0; r[0] < 13; r[0]++)
                for (r[1] = r[0]; r[1] < 13; r[1]++)
                    for (r[2] = r[1]; r[2] < 13; r[2]++)
                        for (r[3] = r[2]; r[3] < 13; r[3]++)
                            for (r[4] = r[3]; r[4] < 13; r[4]++)
                            {
                                if (r[0] == r[4])
                                {
                                    continue;
                                }
                                keys.Add(Key(r, false));
                                if (r[0] < r[1] && r[1] < r[2] && r[2] < r[3] && r[3] < r[4])
                                {
                                    keys.Add(Key(r, true));
                                }
                            }
            Dictionary<long, short> values = new Dictionary<long, short>();
            short value = 1;
            foreach (long key in keys.Reverse())
            {
                values[key] = value++;
            }
            return values;
        }
    }
}
