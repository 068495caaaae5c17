/*
 * Answers questions about a hand's ordered action records: whether a given player's action falls
 * at a certain position among counted actions of one type, and which other player's earlier action
 * it answers. Each match method makes one forward pass over e.Actions, comparing each ActionType
 * with a string from StringTable.YRbBRh3si7 and each PlayerName with o.Name. FindLinkedNode first
 * asks HasInitiative and only then scans. The three list methods return name lists built fresh on
 * every call. The methods only read their arguments and keep no fields between calls.
 */
using Game;
using PlayerModels;
using ActionModels;
using SwhgXoAbe4fFDBcub5V;
using App.Localization;
using System;
using System.Collections.Generic;

namespace App.Localization
{
    internal partial class HandAdvisor
    {
        /// <summary>
        /// Returns true only when o made the second action of the counted type. The count rises
        /// only on that type, so other actions in between don't matter. For example, with actions
        /// A, then B, both of that type, and o being B, the count reaches 2 at B and the result is
        /// true. If o's action comes third, the result is false. An empty action list gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool MatchSecondOccurrence(HandContext e, PlayerState o)
        {
            int as1 = 0;
            foreach (ActionRecord cc in e.Actions)
            {
                if (cc.ActionType.Equals(StringTable.YRbBRh3si7(93576)))
                {
                    as1++;
                    if (cc.PlayerName.Equals(o.Name) && as1 == 2)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same scheme as MatchSecondOccurrence, but o must make the third action of the type
        /// fetched with key 93592. Matching o's first or second action of that type gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool MatchThirdOccurrence(HandContext e, PlayerState o)
        {
            int as1 = 0;
            foreach (ActionRecord cc in e.Actions)
            {
                if (cc.ActionType.Equals(StringTable.YRbBRh3si7(93592)))
                {
                    as1++;
                    if (cc.PlayerName.Equals(o.Name) && as1 == 3)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Pairs o's later action, of the type for key 93624, with the first earlier player who
        /// made an action of the type for key 93608. Returns that player's PlayerState, or null if
        /// o never answers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        PlayerState FindLinkedNode(HandContext e, PlayerState o)
        {
            PlayerState as1 = null;
            // The whole scan is skipped when HasInitiative reports true for this player, and the
            // method returns null.
            if (!HasInitiative(e, o, false))
            {
                foreach (ActionRecord cc in e.Actions)
                {
                    // The as1 == null guard keeps the first qualifying player rather than the
                    // latest. If the 'as' cast yields null, a later qualifying record can still
                    // fill the slot.
                    if (cc.ActionType.Equals(StringTable.YRbBRh3si7(93608)) && as1 == null && cc.PlayerName != o.Name)
                        as1 = e.Players[cc.PlayerName] as PlayerState;
                    if (as1 != null && cc.PlayerName == o.Name && cc.ActionType.Equals(StringTable.YRbBRh3si7(93624)))
                        return as1;
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the occurrence matches, the counter is tested on every record, not just counted
        /// ones. So any o action of the type for key 93654 matches once three markers have passed.
        /// A fourth marker ends that window, because the count no longer equals 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool MatchAfterThirdMarker(HandContext e, PlayerState o)
        {
            int as1 = 0;
            foreach (ActionRecord cc in e.Actions)
            {
                if (cc.ActionType.Equals(StringTable.YRbBRh3si7(93638)))
                {
                    as1++;
                }
                if (as1 == 3 && cc.PlayerName == o.Name && cc.ActionType.Equals(StringTable.YRbBRh3si7(93654)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The window opens at the second marker and closes at the third. For example, with markers
        /// M1, M2, then o's action of the second type, the result is true. With M1, M2, M3 and then
        /// o's action, it is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool MatchAfterSecondMarker(HandContext e, PlayerState o)
        {
            int as1 = 0;
            foreach (ActionRecord cc in e.Actions)
            {
                if (cc.ActionType.Equals(StringTable.YRbBRh3si7(93668)))
                {
                    as1++;
                }
                if (as1 == 2 && cc.PlayerName == o.Name && cc.ActionType.Equals(StringTable.YRbBRh3si7(93684)))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Nine names, in key order. Each call builds a new list, so a caller may change it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<string> GetPrimaryTokenNames()
        {
            return new List<string>()
            {
                StringTable.YRbBRh3si7(93698), StringTable.YRbBRh3si7(93706), StringTable.YRbBRh3si7(93714),
                StringTable.YRbBRh3si7(93722), StringTable.YRbBRh3si7(93730), StringTable.YRbBRh3si7(93738),
                StringTable.YRbBRh3si7(93748), StringTable.YRbBRh3si7(93758), StringTable.YRbBRh3si7(93768)
            };
        }

        /// <summary>
        /// Twenty-six names, in ascending key order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<string> GetSecondaryTokenNames()
        {
            return new List<string>()
            {
                StringTable.YRbBRh3si7(93778), StringTable.YRbBRh3si7(93786), StringTable.YRbBRh3si7(93794), StringTable.YRbBRh3si7(93802), StringTable.YRbBRh3si7(93810),
                StringTable.YRbBRh3si7(93818), StringTable.YRbBRh3si7(93826), StringTable.YRbBRh3si7(93834), StringTable.YRbBRh3si7(93842), StringTable.YRbBRh3si7(93850),
                StringTable.YRbBRh3si7(93860), StringTable.YRbBRh3si7(93870), StringTable.YRbBRh3si7(93880), StringTable.YRbBRh3si7(93890), StringTable.YRbBRh3si7(93900),
                StringTable.YRbBRh3si7(93910), StringTable.YRbBRh3si7(93920), StringTable.YRbBRh3si7(93930), StringTable.YRbBRh3si7(93940),
                StringTable.YRbBRh3si7(93950), StringTable.YRbBRh3si7(93960), StringTable.YRbBRh3si7(93970), StringTable.YRbBRh3si7(93980), StringTable.YRbBRh3si7(93990),
                StringTable.YRbBRh3si7(94000), StringTable.YRbBRh3si7(94010)
            };
        }

        /// <summary>
        /// Twenty-two names, in ascending key order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<string> GetTertiaryTokenNames()
        {
            return new List<string>() {
                StringTable.YRbBRh3si7(94020), StringTable.YRbBRh3si7(94028), StringTable.YRbBRh3si7(94036), StringTable.YRbBRh3si7(94044), StringTable.YRbBRh3si7(94052),
                StringTable.YRbBRh3si7(94060), StringTable.YRbBRh3si7(94068), StringTable.YRbBRh3si7(94076), StringTable.YRbBRh3si7(94086), StringTable.YRbBRh3si7(94096),
                StringTable.YRbBRh3si7(94106), StringTable.YRbBRh3si7(94116), StringTable.YRbBRh3si7(94126), StringTable.YRbBRh3si7(94136), StringTable.YRbBRh3si7(94146),
                StringTable.YRbBRh3si7(94156), StringTable.YRbBRh3si7(94166), StringTable.YRbBRh3si7(94176), StringTable.YRbBRh3si7(94186), StringTable.YRbBRh3si7(94196),
                StringTable.YRbBRh3si7(94206), StringTable.YRbBRh3si7(94216)
            };
        }
    }
}
