using System.Drawing;

namespace CardImaging
{
	/// <summary>
	/// Card pictures by card code, and the card text shown on the hand panels.
	/// </summary>
	internal static class CardHelper
	{
		/// <summary>
		/// The views a player's results can be shown in (see Selection.PlayerSelectPanel).
		/// </summary>
		internal enum SeatKind
		{
			RollEq,
			RollRsk,
			RollHits,
			Qlt,
			RollEq_Cnt
		}

		/// <summary>
		/// The picture of one card, by its code ("Ah", "Td").
		/// </summary>
		internal static Image GetCardImage(string cardCode)
		{
			return (Image)JaldaVio.Properties.Resources.ResourceManager.GetObject(char.ToUpper(cardCode[0]).ToString() + char.ToLower(cardCode[1]), JaldaVio.Properties.Resources.Culture);
		}

		/// <summary>
		/// Shortens a text to at most maxLength characters, ending it with "..." when cut; -1 keeps it whole.
		/// </summary>
		internal static string Truncate(string text, int maxLength)
		{
			if (maxLength < 0 || text.Length <= maxLength)
			{
				return text;
			}
			return text.Substring(0, System.Math.Max(0, maxLength - 3)) + "...";
		}
	}
}
