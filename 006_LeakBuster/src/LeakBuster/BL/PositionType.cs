/*
 * Defines seat positions numbered 0 to 6 and the preflop situations a player can face, whose
 * explicit values do not follow declaration order.
 */
namespace LeakBuster.BL
{
    public enum PositionType
    {
        NoPositionType = 0,
        EarlyPosition = 1,
        MiddlePosition = 2,
        Cutoff = 3,
        Button = 4,
        SmallBlind = 5,
        BigBlind = 6
    }

    public enum PreflopActionFacingPlayerType
    {
        FoldedToPlayerInBigBlind = 0,
        Unopened = 1,
        BehindLimpers = 7,
        Raiser = 4,
        RaiserPlusCallers = 5,
        TwoOrMoreRaisers = 6,
        FourBet = 8,
        FiveBet = 9,
        CBetAgainstOnePlayer = 10
    }
}
