namespace HHConverters.XmlHands
{
    /// <summary>
    /// What a DetailLine records.
    /// </summary>
    public enum PokerAction
    {
        /// <summary>
        /// Seat is the first member, so a PokerAction left at its default value of 0 reads as Seat.
        /// </summary>
        Seat,
        PostedSB,
        PostedBB,
        PostedBlind,
        DealingDownCards,
        HeroCards,
        DealingFlop,
        DealingTurn,
        DealingRiver,
        Checks,
        Folds,
        Calls,
        Bets,
        Raises,
        Allin,
        Shows,
        Mucks,
        Wins,
        Returned
    }
}
