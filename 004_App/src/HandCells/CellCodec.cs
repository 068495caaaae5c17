using System;
using System.Collections.Generic;

namespace HandCells
{
    /// <summary>
    /// The codec behind BitSets.KeyTable. A two-card hand is the mask of its two cards, in the layout of
    /// CardCodec.CardSet (16 bits per suit c/d/h/s, ranks 2..A in bits 0..12). Its cell is one of the 169
    /// starting-hand classes, numbered pairs AA..22, then suited AKs..32s, then offsuit AKo..32o.
    /// </summary>
    internal static class CellCodec
    {
        internal enum CellIndex { }

        private const string RankChars = "23456789TJQKA";

        private const string SuitChars = "cdhs";

        /// <summary>The class names in cell order.</summary>
        internal static readonly string[] Names;

        /// <summary>Per cell, every two-card mask of that class.</summary>
        internal static readonly ulong[][] Blocks;

        // [high, low] is the suited cell, [low, high] the offsuit one, [r, r] the pair.
        private static readonly int[,] cells = new int[13, 13];

        static CellCodec()
        {
            List<string> names = new List<string>();
            for (int r = 12; r >= 0; r--)
            {
                cells[r, r] = names.Count;
                names.Add("" + RankChars[r] + RankChars[r]);
            }
            foreach (string kind in new[] { "s", "o" })
            {
                for (int high = 12; high > 0; high--)
                {
                    for (int low = high - 1; low >= 0; low--)
                    {
                        if (kind == "s") cells[high, low] = names.Count; else cells[low, high] = names.Count;
                        names.Add("" + RankChars[high] + RankChars[low] + kind);
                    }
                }
            }
            Names = names.ToArray();
            List<ulong>[] blocks = new List<ulong>[Names.Length];
            for (int i = 0; i < blocks.Length; i++) blocks[i] = new List<ulong>();
            for (int a = 0; a < 52; a++)
            {
                for (int b = a + 1; b < 52; b++)
                {
                    ulong hand = CardBit(a % 13, a / 13) | CardBit(b % 13, b / 13);
                    blocks[(int)GetIndex(hand)].Add(hand);
                }
            }
            Blocks = Array.ConvertAll(blocks, list => list.ToArray());
        }

        private static ulong CardBit(int rank, int suit)
        {
            return 1UL << (suit * 16 + rank);
        }

        /// <summary>The cell of a two-card mask.</summary>
        internal static CellIndex GetIndex(ulong hand)
        {
            int[] ranks = new int[2], suits = new int[2];
            int found = 0;
            for (int bit = 0; bit < 64 && found < 2; bit++)
            {
                if ((hand >> bit & 1UL) != 0)
                {
                    ranks[found] = bit % 16;
                    suits[found++] = bit / 16;
                }
            }
            if (found < 2 || ranks[0] > 12 || ranks[1] > 12)
            {
                throw new ArgumentException("not a two-card hand", "hand");
            }
            int high = Math.Max(ranks[0], ranks[1]), low = Math.Min(ranks[0], ranks[1]);
            return (CellIndex)(suits[0] == suits[1] ? cells[high, low] : cells[low, high]);
        }

        /// <summary>The mask of the cards written in the text, e.g. "AhKd".</summary>
        internal static ulong ParseCardMask(string text)
        {
            ulong mask = 0;
            for (int i = 0; i + 1 < text.Length; i += 2)
            {
                int rank = RankChars.IndexOf(char.ToUpper(text[i]));
                int suit = SuitChars.IndexOf(char.ToLower(text[i + 1]));
                if (rank < 0 || suit < 0)
                {
                    throw new FormatException(text);
                }
                mask |= CardBit(rank, suit);
            }
            return mask;
        }
    }
}
