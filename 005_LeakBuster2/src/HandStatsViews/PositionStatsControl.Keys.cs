using LocalText;

namespace HandStatsViews
{
    internal partial class PositionStatsControl
    {
        /// <summary>
        /// The five columns of the summary grid: the hands a scenario keeps (PlayerHandStats.FilterHands).
        /// </summary>
        internal enum ScenarioKey
        {
            All,
            OpenLimp,
            OpenLimpHand,
            Unopened,
            OpenRaise
        }

        /// <summary>
        /// The four bands of rows that advice is given for (GetBandTitle, StepInfo).
        /// </summary>
        internal enum RowBand
        {
            BandOne,
            BandTwo,
            BandThree,
            BandFour
        }

        /// <summary>
        /// Groups are 1-based (1-4), the same numbering as GetGroupForRow. Any other value gives an
        /// empty string.
        /// </summary>
        internal static string GetBandTitle(int group) {
            if (group == 1)
            {
                return StringTable.Get(740746);
            }
            if (group == 2)
            {
                return StringTable.Get(740792);
            }
            if (group == 3)
            {
                return StringTable.Get(740810);
            }
            if (group == 4)
            {
                return StringTable.Get(740832);
            }
            return "";
        }
    }
}
