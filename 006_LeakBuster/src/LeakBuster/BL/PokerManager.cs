/*
 * Creates one BlockingCollection of HM2PlayerHand at construction and exposes it read-only, so
 * callers share that collection but cannot replace it.
 */
using System.Collections.Concurrent;
using System.Linq.Expressions;

namespace LeakBuster.BL
{
    public class PokerManager
    {
        private readonly BlockingCollection<HM2PlayerHand> _SelectedPlayerHands;

        public BlockingCollection<HM2PlayerHand> SelectedPlayerHands
        {
            get { return this._SelectedPlayerHands; }
        }

        public PokerManager()
        {
            this._SelectedPlayerHands = new BlockingCollection<HM2PlayerHand>();
        }
    }
}
