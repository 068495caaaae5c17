/*
 * Holds win, tie and loss counts with hand totals and a rank.
 */
using System.Windows.Forms;

namespace HandCountResults
{
	internal struct HandCountData
    {
        public int Wins;
        public int Ties;
        public int Losses;
        public int Hands;
        public int Rank;
        public int Total;
    }
}
