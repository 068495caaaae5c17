/*
 * Holds solver settings, with one static shared instance and a factory that returns independent
 * copies.
 */
using System.Windows.Forms;

namespace PokerSolverOptions
{
    class SolverOptions
    {
        public bool ShowDetails;
        internal bool UseFlushDraws;
        internal bool UseStraightDraws;

        internal int MaxPlayers;
        internal bool UseBackdoorDraws;

        internal bool UsePairOuts;
        internal bool UseOverCards;

        internal bool UseMonteCarlo;
        internal int Iterations;

        internal string LogPath;
        internal bool UseCache;

        /// <summary>
        /// Shared process-wide instance; changes to it are visible to every reader, unlike objects
        /// from Create.
        /// </summary>
        internal static SolverOptions Instance = new SolverOptions();

        internal static SolverOptions Create()
        {
            return new SolverOptions();
        }

        /// <summary>
        /// Turns on details, flush and straight draws, and Monte Carlo with 100 iterations, and
        /// sets MaxPlayers to -1. Backdoor draws, pair outs, overcards and cache are left false.
        /// </summary>
        public SolverOptions()
        {
            ShowDetails = true;
            UseFlushDraws = true;
            UseStraightDraws = true;

            MaxPlayers = -1;
            UseMonteCarlo = true;
            Iterations = 100;

            LogPath = "";
        }
    }
}
