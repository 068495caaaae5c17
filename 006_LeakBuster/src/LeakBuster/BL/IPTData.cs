/*
 * Exposes the current player's hand arrays, a settable database context, a settable current player
 * and three EventHandler properties for hand loading; because the handlers are properties, plain
 * assignment replaces any handler already stored.
 */
using System;

namespace LeakBuster.BL
{
    public interface IPTData
    {
        //Events
        EventHandler LoadingHandsFromDB { get; set; }
		EventHandler LoadingHandsFromDBDone { get; set; }
		EventHandler LoadingHandsFromDBProgress { get; set; }

        //Collections
        IHM2PlayerHand[] SelectedPlayerHands { get; }
        IHM2PlayerHand[] FilteredSelectedHands { get; set; }
        IHM2PlayerHand[] PlayerHands { get; }
        DBInfo DatabaseContext { get; set; }

        //Properties
        bool IsNewPlayer { get; }
        Player CurrentPlayer { get; set; }
    }
}
