namespace Simulator
{
	/// <summary>
	/// One player's range in a calculation, with the points and equity it gets.
	/// </summary>
	internal class HoleRange
	{
		/// <summary>The range as text.</summary>
		internal string handAbstr;
		/// <summary>The range holds a combination that the board leaves possible.</summary>
		internal bool isPossible;
		/// <summary>The range's combinations, and those after a '/' split.</summary>
		internal ComboSet ranges = new ComboSet(), allCards = new ComboSet();
		/// <summary>Number of combinations the board leaves possible.</summary>
		internal int hitCount;
		/// <summary>Equity, wins and tie shares in percent.</summary>
		internal double totalEquity, wonEquity, wonTieEquity;
		/// <summary>Points summed over all deals, weighted by the combinations' chances.</summary>
		internal double totalPoints, wonPoints, wonTiePoints;
		/// <summary>Chance and cards of the combination of the deal being counted.</summary>
		internal float currentChance;
		internal long currentHand;
		/// <summary>Share of the split part in the summed weights.</summary>
		internal float preProb;

		internal HoleRange(string range)
		{
			this.handAbstr = range;
		}
	}
}
