using System.Collections.Generic;
using GradedStats;

namespace StatPreviewForms
{
    /// <summary>
    /// Hands on the graded entries of the report card's last run, one list per style group.
    /// </summary>
    internal static class StatsPublisher
    {
        internal static List<List<RankedPlayer>> Published;

        internal static void Publish(List<List<RankedPlayer>> groups)
        {
            Published = groups;
        }
    }
}
