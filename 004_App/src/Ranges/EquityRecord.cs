namespace Ranges
{
    /// <summary>
    /// One player's range between the passes: the share of hands still in it (RangeFraction),
    /// per-combo weights by card index, and the equity the last pass gave.
    /// </summary>
    internal class EquityRecord
    {
        public float RangeFraction = 1f;
        public float Equity;
        public float[,] Weights = new float[52, 52];
    }
}
