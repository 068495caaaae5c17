namespace HHConverters.XmlHands
{
    /// <summary>
    /// The game of a hand (Ring and Tournament are set by the PokerStars converter).
    /// </summary>
    public enum PokerGames
    {
        TexasHoldem,
        TexasOmaha,
        Ring,
        Tournament
    }
}
