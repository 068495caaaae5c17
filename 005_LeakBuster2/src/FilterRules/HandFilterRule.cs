namespace FilterRules
{
    /// <summary>
    /// A group of hands under one filter rule (HandStatistics2.BuildGroupedHands returns none).
    /// </summary>
    internal class HandFilterRule
    {
    }
}
