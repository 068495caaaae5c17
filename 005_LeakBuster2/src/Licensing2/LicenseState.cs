using System;
using System.IO;
using Localization;

namespace Licensing2
{
    /// <summary>
    /// The licence state of the running program, set by LicenseGate.LicenseChecker, and the values
    /// the screens read beside it: the tracker database's connection parts, the data folder, the
    /// current player and the language. Registered stays false until a licence validates.
    /// </summary>
    internal static class LicenseState
    {
        internal static bool Registered { get; set; }

        private static bool isTrial;

        // Database connection parts, joined by DatabaseClient: host, port, user, password, database.
        internal static string zkV39MHl9U = "";
        internal static string Dby33OB0FK = "";
        internal static string w3Y3wryqGg = "";
        internal static string poQ3xm6AmG = "";
        internal static string aWj3STwCRJ = "";

        internal static int CurrentPlayerID;

        // The folder of the program's data files (metric thresholds, defaults, data tables).
        internal static string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar;

        // Sets the trial flag that goes with Registered.
        internal static void Dmr9TBLp1r(bool trial)
        {
            isTrial = trial;
        }

        internal static void SetLanguage(string language)
        {
            Localizer.SetCurrentLanguage((LeakBuster2._5.Translations.Languages)Enum.Parse(typeof(LeakBuster2._5.Translations.Languages), language));
        }
    }
}
