namespace PokerHandFilters
{
    internal partial class HandStatistics2
    {
        /// <summary>
        /// The average all-in equity of the hands, in percent (HandStatsCalculator.BuildStats).
        /// </summary>
        internal float Equity;

        /// <summary>
        /// The situations a statistic is kept for (GetSituationName / ParseSituation).
        /// </summary>
        internal enum SectionKey
        {
            HoleCards,
            PreflopActionTaken,
            PreflopActionFacing,
            PreflopActionFacingPosition,
            TableType,
            SiteName,
            GameName,
            SmallBlindSize,
            BigBlindSize,
            DateRange,
            MinNumberOfPlayers,
            MaxNumberOfPlayers,
            NumberOfOpponents,
            StackSizeRange,
            PreflopBucket,
            FlopBucket,
            RiverBucket,
            PositionGroup,
            ActionSequence,
            None,
            // The sections of the overall advice of the statistics page (GaugeResultPage).
            Overall,
            First,
            Second,
            Third,
            Fourth
        }
    }
}
