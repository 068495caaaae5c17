namespace LeakBuster.BL
{
    /// <summary>
    /// Game details of one hand; each hand gets a default one (HM2PlayerHand_DB.ConvertToHM2Hand).
    /// </summary>
    public class GameInfo
    {
        public int AnteInCents { get; set; }
    }
}
