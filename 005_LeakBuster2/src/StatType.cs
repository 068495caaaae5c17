/// <summary>
/// The LeakRecord.variant of a statistics snapshot: the step that made it. The other records carry
/// their step number as it is (4 StakeReportPanel, 5 StepInfo, 6 PriceRecord, 7 Selection,
/// 8 LeakReportExporter); step 2 grades the all-in-between mode, step 3 the other.
/// </summary>
internal static class StatType
{
    internal const int ReflectAllIn = 2;
    internal const int ReflectNonAllIn = 3;
}
