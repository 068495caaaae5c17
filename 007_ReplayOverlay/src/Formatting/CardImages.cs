namespace Formatting
{
    internal static class CardImages
    {
        /// <summary>Card codes written side by side ("AhKd"); hidden cards give an empty text.</summary>
        internal static string ToText(string[] cards)
        {
            return cards == null ? "" : string.Concat(cards);
        }
    }
}
