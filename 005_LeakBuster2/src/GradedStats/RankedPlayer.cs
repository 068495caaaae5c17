using LeakBuster.BL;

namespace GradedStats
{
    /// <summary>
    /// One graded statistic as the report screens list it: its thresholds and grade, and whether
    /// it is shown locked (the licence is not registered and the statistic is not a free one).
    /// </summary>
    internal class RankedPlayer
    {
        internal ConfigSection Metrics;

        internal bool IsLocked;

        internal RankedPlayer(ConfigSection metrics)
        {
            Metrics = metrics;
        }
    }
}
