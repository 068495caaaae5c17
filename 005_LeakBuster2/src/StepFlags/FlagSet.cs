namespace StepFlags
{
    /// <summary>
    /// A switch kept per step (GaugeResultPage.Flags, StartupRunner.StepTypes).
    /// </summary>
    internal class FlagSet
    {
        internal bool Value;

        internal FlagSet(bool value)
        {
            Value = value;
        }
    }
}
