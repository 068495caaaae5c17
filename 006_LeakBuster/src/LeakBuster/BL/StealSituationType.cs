/*
 * Codes steal situations 0 to 5: none possible, steal made or not, and fold, call or raise when
 * facing one.
 */
namespace LeakBuster.BL
{
    public enum StealSituationType
    {
        NoStealPossible = 0,
        StealPossibleAndMade = 1,
        StealPossibleAndNotMade = 2,
        FacingStealAndFolded = 3,
        FacingStealAndCalled = 4,
        FacingStealAndRaised = 5
    }
}
