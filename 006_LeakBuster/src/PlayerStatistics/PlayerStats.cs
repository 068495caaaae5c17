/*
 * Plain field holder for a player's summary stats, filled by Player.LoadBasicStats; every field
 * defaults to zero.
 */
namespace PlayerStatistics
{
    internal class PlayerStats
    {
        public int HandCount;
        public float VpipPercent;
        public float PfrPercent;
        public float ThreeBetPercent;
        public float AggressionFactor;
    }
}
