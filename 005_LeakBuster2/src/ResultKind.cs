/// <summary>
/// The kind of a set of hands or of a statistics load: the game kind the metric thresholds are kept
/// for (Cash, SitAndGo, Tournament), the load's mode (SQL, Standard, Extended) and the pre-flop stage
/// a snapshot starts in.
/// </summary>
internal enum ResultKind
{
    SQL,
    Standard,
    Extended,
    Cash,
    SitAndGo,
    Tournament,
    PreFlop
}
