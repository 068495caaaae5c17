/*
 * Scans a hand's ordered action records to test where a player's action falls relative to other
 * actions, and supplies fixed name lists. Actions match when their CBfso40htT equals a string from
 * the shared string table. Each scan counts matching actions or remembers an earlier actor, then
 * checks the player's own later action against that state. The player is identified by comparing
 * each action's uCksSc56jk with player.g4wGf06sQm.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ActionModels;
using Game;
using PlayerModels;

namespace App.StringTables
{

    internal partial class StringTableBuilder
    {

	[MethodImpl(MethodImplOptions.NoInlining)] private bool HasSecondOpenTag(HandContext hand, PlayerState player)
        {
	   // Counts matching actions from any player in list order. It returns true only when the
	   // second match is the player's own, so for actors A then B, only B passes.
	   int num = 0;
	   foreach (ActionRecord action in hand.qBwuum236J)
	   {
	      if (action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243860)))
	      {
		 num++;
		 // A match by the player at any other count, such as the first or third, is ignored and
		 // the scan goes on.
		 if (action.uCksSc56jk.Equals(player.g4wGf06sQm) && num == 2)
		    return true;
	      }
	   }
	   return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private bool HasThirdOpenTag(HandContext hand, PlayerState player)
        {
	   // Same scan as HasSecondOpenTag, but the player's action must be exactly the third match.
	   int num = 0;
	   foreach (ActionRecord action in hand.qBwuum236J)
	   {
	      if (action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243876)))
	      {
		 num++;
		 if (action.uCksSc56jk.Equals(player.g4wGf06sQm) && num == 3)
		    return true;
	      }
	   }
	   return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private PlayerState FindReferencedNode(HandContext hand, PlayerState player)
        {
	   // Stays null until another player's matching action is seen. Only the first such action is
	   // kept.
	   PlayerState referenced = null;
	   // If IBpAN6eFAG returns true for this player, no scan runs and the result is null.
	   if (!IBpAN6eFAG(hand, player, false))
	   {
	      foreach (ActionRecord action in hand.qBwuum236J)
	      {
		 if (action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243892)) && referenced == null && action.uCksSc56jk != player.g4wGf06sQm)
		    referenced = hand.fg0kzhOs6j[action.uCksSc56jk] as PlayerState;
		 // The player's own action only counts once a reference exists, so it must come after the
		 // other player's action.
		 if (referenced != null && action.uCksSc56jk == player.g4wGf06sQm && action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243908)))
		    return referenced;
	      }
	   }
	   return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private bool HasThirdSectionEnd(HandContext hand, PlayerState player)
        {
	   // Unlike the open-tag checks, the counted actions may come from anyone. The count is of one
	   // string, and the player's action is tested against another.
	   int num = 0;
	   foreach (ActionRecord action in hand.qBwuum236J)
	   {
	      if (action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243922)))
		 num++;
	      // The check holds only while the count is exactly 3. The action that raises the count to
	      // 3 is itself tested, and a fourth match ends eligibility.
	      if (num == 3 && action.uCksSc56jk == player.g4wGf06sQm && action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243938)))
		 return true;
	   }
	   return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private bool HasSecondSectionEnd(HandContext hand, PlayerState player)
        {
	   int num = 0;
	   foreach (ActionRecord action in hand.qBwuum236J)
	   {
	      if (action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243952)))
		 num++;
	      // Same rule as HasThirdSectionEnd, with the count fixed at exactly 2.
	      if (num == 2 && action.uCksSc56jk == player.g4wGf06sQm && action.CBfso40htT.Equals(SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7(243968)))
		 return true;
	   }
	   return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private List<string> GetPrimaryNameList()
        {
	   // Builds a new nine-entry list on every call, so callers may change it without affecting
	   // later calls.
	   return new List<string>(new string[] {
SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(243982), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(243990), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(243998), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244006), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244014), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244022), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244032), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244042), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244052)});
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private List<string> GetExtendedNameList()
        {
	   // Also builds a fresh list each call, here with twenty-six entries.
	   return new List<string>(new string[] {
SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244062), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244070), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244078), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244086), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244094), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244102), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244110), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244118), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244126), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244134), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244144), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244154), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244164), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244174), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244184), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244194), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244204), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244214), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244224), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244234), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244244), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244254), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244264), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244274), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244284), SwhgXoAbe4fFDBcub5V.StringTable.YRbBRh3si7
(244294)});
        }

    }

}
