namespace Simulator
{
	/// <summary>
	/// One two-card combination of a range table.
	/// </summary>
	internal class ComboEntry
	{
		/// <summary>Weight of the combination in the range, 0 when it is not in it.</summary>
		internal float chance;
		/// <summary>The two cards as a card mask.</summary>
		internal long cards;
		/// <summary>Chance summed over the other players' combinations it does not collide with.</summary>
		internal float weight;
		/// <summary>Marked by the range part being read.</summary>
		internal bool cardValuesValid;
	}
}
