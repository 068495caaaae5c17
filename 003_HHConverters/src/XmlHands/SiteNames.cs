namespace HHConverters.XmlHands
{
    /// <summary>
    /// Site names that converters write into XmlHand.SiteName.
    /// </summary>
    public static class SiteNames
    {
        public const string IPoker = "iPoker";

        public const string OnGame = "OnGame";
    }
}
