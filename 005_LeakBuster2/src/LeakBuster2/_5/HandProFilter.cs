using LeakBuster.BL;

namespace LeakBuster2._5
{
    /// <summary>
    /// The per-hand filter of the licence level. A pro or trial licence analyses every hand; without a
    /// licence the screens still run over the same hands and limit what they show themselves (rows,
    /// positions, rounds: see Licensing2.LicenseState.Registered), so the filter lets every hand through.
    /// </summary>
    internal static class HandProFilter
    {
        internal static bool IsSutisfiedForProOrTrial(IHM2PlayerHand hand)
        {
            return hand != null;
        }
    }
}
