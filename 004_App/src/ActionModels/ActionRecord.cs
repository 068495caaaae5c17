using System.Collections;

namespace ActionModels
{
    /// <summary>
    /// One action of a parsed hand, with the table state just before it: every player's chips
    /// from earlier streets (Contributions), bets on this street (Bets), blinds and antes posted
    /// (PostedBlinds) and who is still in the hand (ActivePlayers). Amounts are in cents.
    /// </summary>
    internal class ActionRecord
    {
        public string PlayerName;
        public string ActionType;
        public int Amount;
        public int Index;
        public int Street;
        public Hashtable Contributions = new Hashtable();
        public Hashtable Bets = new Hashtable();
        public Hashtable ActivePlayers = new Hashtable();
        public Hashtable PostedBlinds = new Hashtable();
        // The last player who bet or raised on this street before this action (preflop: the big
        // blind until someone raises), and the last aggressor of the previous street.
        public string LastRaiser = "";
        public string Initiator = "";
        // What this player still has to put in to match the largest bet.
        public int PendingCall;
    }
}
