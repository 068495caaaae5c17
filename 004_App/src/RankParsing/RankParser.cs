namespace RankParsing
{
    /// <summary>
    /// Rank of a card's rank character, numbered as CardCodec.CardSet numbers ranks (2..9 are 0..7, then T, J, Q, K, A).
    /// </summary>
    internal static class RankParser
    {
        internal static int RankIndex(string rank)
        {
            return "23456789TJQKA".IndexOf(rank.ToUpper());
        }
    }
}
