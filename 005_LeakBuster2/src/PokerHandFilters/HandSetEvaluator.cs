using LeakBuster.BL;

namespace PokerHandFilters
{
    /// <summary>
    /// Tells which kind of game a selected set of hands is, for the thresholds it is graded against.
    /// </summary>
    internal static class HandSetEvaluator
    {
        internal static ResultKind Evaluate(IHM2PlayerHand[] hands)
        {
            foreach (IHM2PlayerHand hand in hands)
            {
                if (hand.IsTourney)
                {
                    return ResultKind.Tournament;
                }
            }
            return ResultKind.Cash;
        }
    }
}
