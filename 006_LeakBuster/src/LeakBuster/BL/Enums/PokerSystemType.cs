/*
 * Enumerates three poker system kinds with explicit values 0, 1 and 2.
 */
namespace LeakBuster.BL.Enums
{
    public enum PokerSystemType
    {
        HM = 0,
        PT3 = 1,
        PT4 = 2
    }
}
