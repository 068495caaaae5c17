using LeakBuster.BL;

namespace LeakBusterModule
{
    /// <summary>
    /// The one hand store of the leak-analysis screens: every screen reads the same PTData.
    /// </summary>
    public static class PTData
    {
        public static readonly IPTData Instance = new LeakBuster.BL.PTData();

        public static IHM2PlayerHand[] SelectedPlayerHands
        {
            get { return Instance.SelectedPlayerHands; }
        }

        public static IHM2PlayerHand[] FilteredSelectedHands
        {
            get { return Instance.FilteredSelectedHands; }
            set { Instance.FilteredSelectedHands = value; }
        }
    }
}
