using System.Collections.Generic;

namespace Simulator
{
	/// <summary>
	/// A range as a table of all 1326 two-card combinations. The slot of cards lo &lt; hi (0 to 51,
	/// suit * 13 + rank) is hi * (hi - 1) / 2 + lo.
	/// </summary>
	internal class ComboSet
	{
		internal List<ComboEntry> hand = new List<ComboEntry>(1326);
		private List<ComboEntry> inRange = new List<ComboEntry>();
		private static Dictionary<long, int> slots;

		internal ComboSet()
		{
			for (int hi = 1; hi < 52; hi++)
			{
				for (int lo = 0; lo < hi; lo++)
				{
					ComboEntry e = new ComboEntry();
					e.cards = GetCardBit(lo) | GetCardBit(hi);
					this.hand.Add(e);
				}
			}
			if (slots == null)
			{
				Dictionary<long, int> s = new Dictionary<long, int>();
				for (int i = 0; i < this.hand.Count; i++)
				{
					s[this.hand[i].cards] = i;
				}
				slots = s;
			}
		}

		/// <summary>
		/// Mask bit of a card numbered suit * 13 + rank.
		/// </summary>
		internal static long GetCardBit(int card)
		{
			return EquityCalculatorMain.CardBits[card + 1];
		}

		/// <summary>
		/// Empties the range.
		/// </summary>
		internal void Reset()
		{
			foreach (ComboEntry e in this.hand)
			{
				e.chance = 0f;
				e.weight = 0f;
				e.cardValuesValid = false;
			}
			this.inRange.Clear();
		}

		/// <summary>
		/// Starts a new part of the range: the marks of the part before are cleared.
		/// </summary>
		internal void NextRange()
		{
			foreach (ComboEntry e in this.hand)
			{
				e.cardValuesValid = false;
			}
		}

		/// <summary>
		/// Gives the combinations marked by the current part their weight.
		/// </summary>
		internal void SetChance(float chance)
		{
			foreach (ComboEntry e in this.hand)
			{
				if (e.cardValuesValid)
				{
					e.chance = chance;
				}
			}
		}

		/// <summary>
		/// Ends the reading of the range: collects the combinations in it.
		/// </summary>
		internal void Build()
		{
			this.inRange.Clear();
			foreach (ComboEntry e in this.hand)
			{
				if (e.chance != 0f)
				{
					this.inRange.Add(e);
				}
			}
		}

		/// <summary>
		/// Number of combinations in the range that hold none of the dead cards.
		/// </summary>
		internal int GetCount(long deadCards)
		{
			int count = 0;
			foreach (ComboEntry e in this.inRange)
			{
				if ((e.cards & deadCards) == 0L)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// The table entry of two cards, null when the mask is not two cards.
		/// </summary>
		internal ComboEntry GetHand(long cards)
		{
			int slot;
			return slots.TryGetValue(cards, out slot) ? this.hand[slot] : null;
		}

		/// <summary>
		/// Sum of the weights of all combinations.
		/// </summary>
		internal float Sum()
		{
			float sum = 0f;
			foreach (ComboEntry e in this.hand)
			{
				sum += e.weight;
			}
			return sum;
		}
	}
}
