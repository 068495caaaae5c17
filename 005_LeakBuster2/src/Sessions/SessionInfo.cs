namespace Sessions
{
    /// <summary>
    /// A playing session (HandStatistics2.NullSession returns none).
    /// </summary>
    internal class SessionInfo
    {
    }
}
