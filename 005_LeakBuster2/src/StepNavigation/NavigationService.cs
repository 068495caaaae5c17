namespace StepNavigation
{
    /// <summary>
    /// Moves the leak-analysis window between its steps. The steps call it with their own number
    /// when the user goes on (step 2's Next, step 3's Run, the export links of steps 4 and 5), and it
    /// shows the step after that one.
    /// </summary>
    internal static class NavigationService
    {
        internal static void GoToStep(int fromStep)
        {
            ShowStep(fromStep + 1);
        }

        internal static void ShowStep(int step)
        {
            if (LeakBuster2._.Mainf.instance != null)
            {
                LeakBuster2._.Mainf.instance.ShowStep(step);
            }
        }
    }
}
