using System.Collections.Generic;

namespace Simulator
{
	/// <summary>
	/// The heads-up table that EquityCalculatorMain reads for two players with no board: two values for
	/// each row, that is for each pair of combination slots i &lt; j (row i * 1324 - i * (i - 1) / 2 + j):
	/// the boards of all 1,712,304 that slot i wins, and half the boards that tie (each player's share).
	/// A row is counted over all boards when it is first read, and kept; rows whose cards differ only
	/// by a renaming of the suits are counted once.
	/// </summary>
	internal class PairTable
	{
		internal static readonly PairTable Chances = new PairTable();

		private const int Slots = 1326;
		private readonly int[] slotLo = new int[Slots], slotHi = new int[Slots];
		private readonly Dictionary<int, int[]> rows = new Dictionary<int, int[]>();
		private readonly Dictionary<int, int[]> counted = new Dictionary<int, int[]>();
		private static readonly int[][] suitOrders = SuitOrders();

		private PairTable()
		{
			int k = 0;
			for (int hi = 1; hi < 52; hi++)
			{
				for (int lo = 0; lo < hi; lo++, k++)
				{
					this.slotLo[k] = lo;
					this.slotHi[k] = hi;
				}
			}
		}

		/// <summary>
		/// Value index / 2 of row index / 2: wins of the lower slot (index even) or half the ties (odd).
		/// </summary>
		internal int this[int index]
		{
			get
			{
				int row = index / 2;
				int[] values;
				lock (this.rows)
				{
					if (!this.rows.TryGetValue(row, out values))
					{
						values = Count(row);
						this.rows[row] = values;
					}
				}
				return values[index % 2];
			}
		}

		private int[] Count(int row)
		{
			int i = 0;
			while (i + 1 < Slots - 1 && Start(i + 1) <= row)
			{
				i++;
			}
			int j = row - Start(i) + i + 1;
			int[] a = { this.slotLo[i], this.slotHi[i] }, b = { this.slotLo[j], this.slotHi[j] };
			// The same deal with the suits renamed has the same outcome, so the smallest renaming is
			// the key of the count.
			int key = int.MaxValue;
			foreach (int[] order in suitOrders)
			{
				key = System.Math.Min(key, Key(Rename(a, order), Rename(b, order)));
			}
			int[] result;
			if (!this.counted.TryGetValue(key, out result))
			{
				result = CountBoards(a, b);
				this.counted[key] = result;
			}
			return result;
		}

		/// <summary>
		/// First row of slot i.
		/// </summary>
		private static int Start(int i)
		{
			return i * (Slots - 2) - (i * (i - 1)) / 2 + i + 1;
		}

		private static int[] Rename(int[] cards, int[] order)
		{
			int x = order[cards[0] / 13] * 13 + cards[0] % 13, y = order[cards[1] / 13] * 13 + cards[1] % 13;
			return x < y ? new int[] { x, y } : new int[] { y, x };
		}

		private static int Key(int[] a, int[] b)
		{
			return (a[1] << 18) | (a[0] << 12) | (b[1] << 6) | b[0];
		}

		/// <summary>
		/// Over all boards of five of the other 48 cards: boards a wins, and half the tied boards.
		/// </summary>
		private static int[] CountBoards(int[] a, int[] b)
		{
			long handA = ComboSet.GetCardBit(a[0]) | ComboSet.GetCardBit(a[1]);
			long handB = ComboSet.GetCardBit(b[0]) | ComboSet.GetCardBit(b[1]);
			long[] rest = new long[48];
			int n = 0;
			for (int card = 0; card < 52; card++)
			{
				long bit = ComboSet.GetCardBit(card);
				if (((handA | handB) & bit) == 0L)
				{
					rest[n++] = bit;
				}
			}
			int wins = 0, ties = 0;
			for (int c1 = 0; c1 < n; c1++)
				for (int c2 = c1 + 1; c2 < n; c2++)
				{
					long b2 = rest[c1] | rest[c2];
					for (int c3 = c2 + 1; c3 < n; c3++)
					{
						long b3 = b2 | rest[c3];
						for (int c4 = c3 + 1; c4 < n; c4++)
						{
							long b4 = b3 | rest[c4];
							for (int c5 = c4 + 1; c5 < n; c5++)
							{
								long board = b4 | rest[c5];
								int va = EquityCalculatorResources.LookupTables.LookUp(handA | board, 7);
								int vb = EquityCalculatorResources.LookupTables.LookUp(handB | board, 7);
								if (va > vb)
								{
									wins++;
								}
								else if (va == vb)
								{
									ties++;
								}
							}
						}
					}
				}
			return new int[] { wins, ties / 2 };
		}

		private static int[][] SuitOrders()
		{
			List<int[]> orders = new List<int[]>();
			for (int s0 = 0; s0 < 4; s0++)
				for (int s1 = 0; s1 < 4; s1++)
					for (int s2 = 0; s2 < 4; s2++)
					{
						int s3 = 6 - s0 - s1 - s2;
						if (s0 != s1 && s0 != s2 && s1 != s2 && s3 != s0 && s3 != s1 && s3 != s2)
						{
							orders.Add(new int[] { s0, s1, s2, s3 });
						}
					}
			return orders.ToArray();
		}
	}
}
