namespace NordeVio.CoachesModule
{
    /// <summary>
    /// State of the coaches module shared by its window and the manager: the mode the coaches are listed in and
    /// the view model of the open coaches window (one without a window until the window opens).
    /// </summary>
    internal class CoachesModuleEnv
    {
        private static CoachesModuleEnv instance;

        public static CoachesModuleEnv Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CoachesModuleEnv();
                }
                return instance;
            }
        }

        /// <summary>True once an administrator logged in: the list then holds the coaches not yet approved.</summary>
        public bool IsAdminMode { get; set; }

        public CoachesMainViewModel CoachesMainViewModel { get; set; } = new CoachesMainViewModel(null);
    }
}
