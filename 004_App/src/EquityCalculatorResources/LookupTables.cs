namespace EquityCalculatorResources
{
	/// <summary>
	/// Strength of a poker hand of up to seven cards, given as a card mask (the 13 ranks of each suit in
	/// its own 16 bit block, clubs, diamonds, hearts, spades). A higher value is a better hand; equal
	/// values tie. The value is the hand's kind (high card 0 to straight flush 8) above two rank masks
	/// that order hands of one kind.
	/// </summary>
	internal static class LookupTables
	{
		private const int HighCard = 0, Pair = 1, TwoPair = 2, Trips = 3, Straight = 4, Flush = 5, FullHouse = 6, Quads = 7, StraightFlush = 8;

		/// <summary>Number of ranks in a 13 bit rank mask.</summary>
		private static readonly int[] bitCount = new int[8192];
		/// <summary>The highest rank bit of a rank mask.</summary>
		private static readonly int[] topBit = new int[8192];
		/// <summary>Highest rank of a straight in a rank mask (3 for five high), -1 for none.</summary>
		private static readonly int[] straightTop = new int[8192];

		static LookupTables()
		{
			for (int m = 1; m < 8192; m++)
			{
				bitCount[m] = bitCount[m >> 1] + (m & 1);
				topBit[m] = (m & (m - 1)) == 0 ? m : topBit[m & (m - 1)];
				straightTop[m] = -1;
				for (int top = 12; top >= 4; top--)
				{
					if (((m >> (top - 4)) & 31) == 31)
					{
						straightTop[m] = top;
						break;
					}
				}
				if (straightTop[m] < 0 && (m & 0x100F) == 0x100F)
				{
					straightTop[m] = 3;
				}
			}
		}

		/// <summary>
		/// The strength of the cards in the mask.
		/// </summary>
		/// <param name="cards">card mask</param>
		/// <param name="cardCount">number of cards in the mask, at most 7</param>
		internal static int LookUp(long cards, int cardCount)
		{
			int c = (int)cards & 0x1FFF, d = (int)(cards >> 16) & 0x1FFF, h = (int)(cards >> 32) & 0x1FFF, s = (int)(cards >> 48) & 0x1FFF;
			int ranks = c | d | h | s;
			int flush = bitCount[c] >= 5 ? c : bitCount[d] >= 5 ? d : bitCount[h] >= 5 ? h : bitCount[s] >= 5 ? s : 0;
			if (flush != 0 && straightTop[flush] >= 0)
			{
				return Value(StraightFlush, 1 << straightTop[flush], 0);
			}
			int four = c & d & h & s;
			if (four != 0)
			{
				return Value(Quads, four, Top(ranks & ~four, 1));
			}
			int three = ((c & d) | (h & s)) & ((c & h) | (d & s));
			int two = ranks ^ (c ^ d ^ h ^ s);
			if (three != 0)
			{
				int t = topBit[three];
				int rest = (three & ~t) | two;
				if (rest != 0)
				{
					return Value(FullHouse, t, topBit[rest]);
				}
			}
			if (flush != 0)
			{
				return Value(Flush, Top(flush, 5), 0);
			}
			if (straightTop[ranks] >= 0)
			{
				return Value(Straight, 1 << straightTop[ranks], 0);
			}
			if (three != 0)
			{
				return Value(Trips, three, Top(ranks & ~three, 2));
			}
			if (bitCount[two] >= 2)
			{
				int pairs = Top(two, 2);
				return Value(TwoPair, pairs, Top(ranks & ~pairs, 1));
			}
			if (two != 0)
			{
				return Value(Pair, two, Top(ranks & ~two, 3));
			}
			return Value(HighCard, Top(ranks, 5), 0);
		}

		private static int Value(int kind, int ranks, int kickers)
		{
			return (kind << 26) | (ranks << 13) | kickers;
		}

		/// <summary>
		/// The n highest ranks of a rank mask.
		/// </summary>
		private static int Top(int ranks, int n)
		{
			int result = 0;
			for (; n > 0 && ranks != 0; n--)
			{
				int b = topBit[ranks];
				result |= b;
				ranks ^= b;
			}
			return result;
		}
	}
}
