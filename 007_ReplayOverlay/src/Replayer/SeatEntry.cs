namespace Replayer
{
    /// <summary>
    /// One line of a replayed hand (a seat, a blind, a deal, an action or a result) and the street
    /// it belongs to. The remote's numbered panels jump to the streets these entries name.
    /// </summary>
    internal class SeatEntry
    {
        internal enum ActionType
        {
            /// <summary>The table before play: seats and posted blinds.</summary>
            SecKeyDownDT,
            /// <summary>Cards dealt: hole cards, flop, turn, river.</summary>
            Deal,
            /// <summary>A player's decision: check, fold, call, bet, raise, all-in.</summary>
            Act,
            /// <summary>The outcome once the hand is played: shows, mucks, wins, returned bets.</summary>
            SecKeyPlayed
        }

        /// <summary>The street, 0 preflop to 3 river.</summary>
        internal int Street;
        internal string Text;
        private ActionType type;

        internal SeatEntry(int street, ActionType type, string text)
        {
            this.Street = street;
            this.type = type;
            this.Text = text;
        }

        internal ActionType GetActionType()
        {
            return this.type;
        }
    }
}
