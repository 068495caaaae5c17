namespace HHConverters.XmlHands
{
    /// <summary>
    /// The betting limit of a hand.
    /// </summary>
    public enum PokerGameTypes
    {
        NLHoldem,
        LHoldem,
        PotHoldem
    }
}
