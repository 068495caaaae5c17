/*
 * Builds static lookup tables over two-card hands, where each hand is a 64-bit mask with one bit
 * per card (suit = bit / 16, rank = bit % 16, with ranks 0..12). The static constructor reads
 * CellCodec's cell names and hand blocks once and derives per-cell arrays, then the three kind
 * groups, then eighteen shared KeyTable instances filtered by rank and suit tests. Per-hand
 * queries map a mask to its cell through CellCodec.GetIndex and read the per-cell arrays. The
 * dictionaries for kind, cell-name and alias lookups start empty and are filled on their first
 * lookup.
 */
using System;
using System.Collections.Generic;
using HandCells;
namespace BitSets
{
    internal partial class KeyTable : IEnumerable<ulong>
    {
        /// <summary>
        /// The hand masks held by one table, in the order Where appended them.
        /// </summary>
        private List<ulong> codePoints;

        /// <summary>
        /// Indexed by GeneralCategory: 0 holds the hands of cells with two-character names, 1 those
        /// with names ending in "s", and 2 all others.
        /// </summary>
        public static readonly ulong[][] Groups;
        public static readonly ulong[] BaseCodePoints;
        public static readonly ulong[] ExtraCodePoints;
        public static readonly ulong[] OtherCodePoints;
        public static ulong[] LowerCodePoints;
        public static ulong[] UpperCodePoints;
        public static ulong[] TitleCodePoints;
        public static readonly ulong[] DigitCodePoints;
        /// <summary>
        /// Stays empty until the first GetCategory call fills it from Groups.
        /// </summary>
        private static Dictionary<ulong, KeyTable.GeneralCategory> categoryByCodePoint;
        public static readonly int[] DigitValues;
        public static readonly bool[] WhiteSpaceFlags;
        public static readonly bool[] MirroredFlags;
        public static readonly ulong[][] CellMasks;
        public static ulong[] UnionCodePoints;
        public static readonly string[] ScriptNames;
        private static Dictionary<string, int> scriptIndexByName;
        public static readonly double[] NumericValues;
        public static Dictionary<string, CellCodec.CellIndex> ScriptsByName;
        public static Dictionary<string, string> Aliases;

        /// <summary>
        /// Assigned in the static constructor in numbered order, which SuitedIn depends on.
        /// </summary>
        private static readonly KeyTable SharedTable01;
        private static readonly KeyTable SharedTable02;
        private static readonly KeyTable SharedTable03;
        private static readonly KeyTable SharedTable04;
        private static readonly KeyTable SharedTable05;
        private static readonly KeyTable SharedTable06;
        private static readonly KeyTable SharedTable07;
        private static readonly KeyTable SharedTable08;
        private static readonly KeyTable SharedTable09;
        private static readonly KeyTable SharedTable10;
        private static readonly KeyTable SharedTable11;
        private static readonly KeyTable SharedTable12;
        private static readonly KeyTable SharedTable13;
        private static readonly KeyTable SharedTable14;
        private static readonly KeyTable SharedTable15;
        private static readonly KeyTable SharedTable16;
        private static readonly KeyTable SharedTable17;
        private static readonly KeyTable SharedTable18;

        /// <summary>The kind of a two-card hand; Groups holds the hands of each kind, in this order.</summary>
        public enum GeneralCategory { Pair, Suited, Offsuit }

        static KeyTable()
        {
            // One entry per CellCodec cell in every per-cell table.
            ScriptNames = CellCodec.Names;
            CellMasks = CellCodec.Blocks;
            int cells = ScriptNames.Length;
            NumericValues = new double[cells];
            DigitValues = new int[cells];
            WhiteSpaceFlags = new bool[cells];
            MirroredFlags = new bool[cells];
            // A cell with a two-character name goes to the first list before any "s" test, so it
            // never lands in the suited list.
            List<ulong>[] groups = { new List<ulong>(), new List<ulong>(), new List<ulong>() };
            for (int index = 0; index < cells; index++)
            {
                // Share of all 1326 hands, high-card rank (2..14), pair, suited.
                NumericValues[index] = CellMasks[index].Length / 1326.0;
                // A name starting with 'T' gives index 8, so 10. A first character not in the
                // string gives -1 + 2 = 1.
                DigitValues[index] = "23456789TJQKA".IndexOf(ScriptNames[index][0]) + 2;
                WhiteSpaceFlags[index] = ScriptNames[index].Length == 2;
                MirroredFlags[index] = ScriptNames[index].EndsWith("s");
                groups[WhiteSpaceFlags[index] ? 0 : MirroredFlags[index] ? 1 : 2].AddRange(CellMasks[index]);
            }
            // Holds the same masks as CellMasks, regrouped by kind.
            Groups = Array.ConvertAll(groups, list => list.ToArray());
            categoryByCodePoint = new Dictionary<ulong, GeneralCategory>();
            scriptIndexByName = new Dictionary<string, int>();
            ScriptsByName = new Dictionary<string, CellCodec.CellIndex>();
            Aliases = new Dictionary<string, string>();
            // The shared tables, each read from its getter's name (ranks 0..12 are 2..A, high >= low).
            SharedTable01 = Where((high, low, suited) => true);
            SharedTable02 = Where((high, low, suited) => high <= 7);
            SharedTable03 = Where((high, low, suited) => high >= 8);
            SharedTable04 = Where((high, low, suited) => low >= 6);
            SharedTable05 = Where((high, low, suited) => high <= 5);
            SharedTable06 = Where((high, low, suited) => high == 12);
            SharedTable07 = Where((high, low, suited) => high < 12);
            SharedTable08 = Where((high, low, suited) => suited);
            SharedTable09 = Where((high, low, suited) => !suited && high != low);
            SharedTable10 = Where((high, low, suited) => high == 8 || low == 8);
            SharedTable11 = Where((high, low, suited) => high - low == 1);
            // SuitedIn reads SharedTable01, so these lines must stay after its assignment.
            SharedTable12 = SuitedIn(2);
            SharedTable13 = SuitedIn(3);
            SharedTable14 = SuitedIn(0);
            SharedTable15 = SuitedIn(1);
            SharedTable16 = Where((high, low, suited) => low >= 8);
            SharedTable17 = Where((high, low, suited) => low >= 9 && high <= 11);
            SharedTable18 = Where((high, low, suited) => high == low);
        }

        /// <summary>
        /// Scans every hand of every cell in CellCodec order and keeps the masks for which
        /// test(high rank, low rank, same suit) is true.
        /// </summary>
        private static KeyTable Where(Func<int, int, bool, bool> test)
        {
            KeyTable result = new KeyTable();
            foreach (ulong[] block in CellMasks)
            {
                foreach (ulong hand in block)
                {
                    // first ends as the lowest set bit. second ends as the highest set bit,
                    // because each later bit overwrites it.
                    int first = -1, second = -1;
                    for (int bit = 0; bit < 64; bit++)
                    {
                        if ((hand >> bit & 1UL) != 0)
                        {
                            if (first < 0) first = bit; else second = bit;
                        }
                    }
                    // For bits 12 and 28, both ranks are 12 and the suits are 0 and 1. The test
                    // then gets high = low = 12 with suited false, which is a pair of the top
                    // rank.
                    if (test(Math.Max(first % 16, second % 16), Math.Min(first % 16, second % 16), first / 16 == second / 16))
                    {
                        result.codePoints.Add(hand);
                    }
                }
            }
            return result;
        }

        // Both cards of the suit (0..3 = c, d, h, s).
        private static KeyTable SuitedIn(int suit)
        {
            // 0x1FFF covers the 13 rank bits of one 16-bit suit field. Shifted by suit * 16 and
            // complemented, it leaves set every bit outside that suit.
            return SharedTable01 - ~(0x1FFFUL << (suit * 16));
        }

        private bool ContainsValue(ulong value)
        {
            return codePoints.Contains(value);
        }

        private int ValueCount()
        {
            return codePoints.Count;
        }

        private ulong ValueAt(int index)
        {
            return codePoints[index];
        }

        public static KeyTable.GeneralCategory GetCategory(ulong codePoint)
        {
            // On the first call this fills the map from Groups. A mask that appears in more than
            // one group makes Add throw, and a mask in no group makes the lookup throw.
            if (categoryByCodePoint.Count == 0)
            {
                for (int index = 0; index < Groups.Length; index++)
                {
                    foreach (ulong item in Groups[index])
                    {
                        categoryByCodePoint.Add(item, (KeyTable.GeneralCategory)index);
                    }
                }
            }
            return categoryByCodePoint[codePoint];
        }

        public static CellCodec.CellIndex ParseScript(string name)
        {
            // Keys are lower-cased, so lookups ignore case. Two cell names that differ only in
            // case make Add throw.
            if (scriptIndexByName.Count == 0)
            {
                for (int index = 0; index < ScriptNames.Length; index++)
                {
                    scriptIndexByName.Add(ScriptNames[index].ToLower(), index);
                }
            }
            // The cell's position in ScriptNames is returned as a CellIndex.
            return (CellCodec.CellIndex)scriptIndexByName[name.ToLower()];
        }

        public static double GetNumericValue(ulong codePoint)
        {
            // Every per-hand query below follows this pattern: CellCodec.GetIndex gives the hand's
            // cell, and that cell's precomputed entry is returned.
            return NumericValues[(int)CellCodec.GetIndex(codePoint)];
        }

        public static long GetDecompositionLength(ulong codePoint)
        {
            // Gives the number of hands in the hand's cell.
            return CellMasks[(int)CellCodec.GetIndex(codePoint)].Length;
        }

        public static bool IsWhiteSpace(ulong codePoint)
        {
            // True for hands in cells with two-character names, the same cells as Groups[0].
            return WhiteSpaceFlags[(int)CellCodec.GetIndex(codePoint)];
        }

        public static bool IsMirrored(ulong codePoint)
        {
            // True for hands in cells whose names end in "s".
            return MirroredFlags[(int)CellCodec.GetIndex(codePoint)];
        }

        public static int GetDigitValue(ulong codePoint)
        {
            return DigitValues[(int)CellCodec.GetIndex(codePoint)];
        }

        public static CellCodec.CellIndex GetScriptByName(string name)
        {
            // Fills the name map on first use, the same way as ParseScript. The lookup key is the
            // value GetAlias returns, used without lower-casing, so it must match a lower-cased
            // cell name.
            if (ScriptsByName.Count == 0)
            {
                for (int index = 0; index < ScriptNames.Length; index++)
                {
                    ScriptsByName.Add(ScriptNames[index].ToLower(), (CellCodec.CellIndex)index);
                }
            }
            return ScriptsByName[GetAlias(name)];
        }

        public static bool HasAlias(string name)
        {
            Populate();
            // Aliases is keyed by lower-cased names, so the check ignores the case of name.
            return Aliases.ContainsKey(name.ToLower());
        }

        public static string GetAlias(string name)
        {
            Populate();
            // Throws when name has no alias. HasAlias can be checked first.
            return Aliases[name.ToLower()];
        }
    }
}
