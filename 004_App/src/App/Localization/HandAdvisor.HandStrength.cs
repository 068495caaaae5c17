/*
 * Holds private helpers on HandAdvisor that read a HandContext's recorded actions and board cards,
 * plus a scorer that turns a board and two hole cards into a number from 0 to 21. The action
 * helpers walk context.StreetActions[street] or context.Actions in order. They compare each
 * ActionType with strings fetched from SwhgXoAbe4fFDBcub5V.StringTable, and each PlayerName with
 * player.Name or context.HeroName. The board helpers read BoardCards[1] as three two-character
 * flop cards and BoardCards[2] and [3] as turn and river. They rank cards by the position of the
 * first character in RankTables.RankOrder. The two Blocks methods build on GetUniqueMedianCard and
 * GetUniqueTopCard, and EvaluateHandStrength parses cards through HandEvaluator and adds up
 * weighted scores from its evaluation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardTables;
using HandEvaluationResults;
using System.Runtime.CompilerServices;
using Game;
using PlayerModels;
using ActionModels;
using HandEvaluation;

/// <summary>
/// This class holds the conditional code that determines what action to
/// take next. It has several routines which check the actions taken on a
/// street e.g. HasCheckThenRaise() checks whether a player checked and
/// then raised.
/// </summary>
namespace App.Localization
{
    partial class HandAdvisor
    {
        /// <summary>
        /// Returns true as soon as any player other than the given one has an action on this street
        /// whose type equals string table entry 73314. The player's own actions are skipped, so a
        /// street on which only that player acted returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasOtherPlayerAction(HandContext context, PlayerState player, int street)
        {
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (!player.Name.Equals(action.PlayerName))
                {
                    if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73314)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasDoubleBetThenCall(HandContext context, int street)
        {
            // Set once the first action of type 73330 on the street is seen, by any player.
            bool seenFirst = false;
            // Set on the second action of type 73330. Any further ones change nothing, so it stays
            // true.
            bool seenSecond = false;
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73330)))
                {
                    if (seenFirst)
                    {
                        seenSecond = true;
                    }
                    else
                    {
                        seenFirst = true;
                    }
                }
                else if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73346)))
                {
                    // An action of type 73346 counts only after two 73330 actions. For the
                    // sequence 73330, 73346, 73330, 73346 the first 73346 is ignored and the
                    // second one returns true.
                    if (seenSecond)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Looks for one of the player's actions of type 73360 followed directly by that player's
        /// next action being of type 73376. Actions by other players in between do not break the
        /// sequence, because only the player's own actions are examined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasCheckThenRaise(HandContext context, PlayerState player, int street)
        {
            bool checkedBefore = false;
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(player.Name))
                {
                    if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73360)))
                    {
                        checkedBefore = true;
                    }
                    else
                    {
                        if (checkedBefore && action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73376)))
                        {
                            return true;
                        }
                        // Any other action type from the player clears the flag. A 73376 action
                        // that does not follow directly on that player's 73360 action therefore
                        // does not count.
                        checkedBefore = false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the board card whose first character sits furthest along RankTables.RankOrder,
        /// looking at the flop and, for street 2 or later, the turn, and for street 3 or later, the
        /// river. On a tie the earlier card in flop, turn, river order is kept, because only a
        /// strictly greater index replaces it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetHighestCard(HandContext context, int street)
        {
            string best = null;
            // BoardCards[1] holds all three flop cards as one string, and each card takes two
            // characters, so the offsets are 0, 2 and 4.
            string flop1 = context.BoardCards[1].Substring(0, 2);
            string flop2 = context.BoardCards[1].Substring(2, 2);
            string flop3 = context.BoardCards[1].Substring(4, 2);
            // The turn and river strings are taken whole, not cut to two characters. Only their
            // first character is used below, so the comparison is the same either way.
            string turn = street >= 2 ? context.BoardCards[2] : null;
            string river = street >= 3 ? context.BoardCards[3] : null;
            List<string> cards = new List<string>();
            cards.Add(flop1);
            cards.Add(flop2);
            cards.Add(flop3);
            if (turn != null)
            {
                cards.Add(turn);
            }
            if (river != null)
            {
                cards.Add(river);
            }
            foreach (string card in cards)
            {
                if(best == null)
                {
                    best = card;
                }
                else if(RankTables.RankOrder.IndexOf(card[0].ToString()) >
                    RankTables.RankOrder.IndexOf(best[0].ToString()))
                {
                    best = card;
                }
            }
            return best;
        }
        /// <summary>
        /// Returns true if any of the player's actions on the street has type 73392 and the value
        /// from GetCallAmount for that action is no more than the amount recorded on the action.
        /// Equal values count, so a call amount of 40 against a recorded amount of 40 returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasCheapCall(HandContext context, PlayerState player, int street)
        {
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(player.Name) && action.ActionType.Equals(
                    SwhgXoAbe4fFDBcub5V.StringTable.Get(73392)))
                {
                    if (GetCallAmount(context, player.Name, action) <= action.Amount)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when any action on the street, from any player, has type 73406. The player
        /// argument is not consulted here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasShoveOnStreet(HandContext context, PlayerState player, int street)
        {
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73406)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts the actions on the street that have either type 73422 or type 73438, from all
        /// players together. It returns true only when there are at least two, so a single such
        /// action gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasMultipleRaises(HandContext context, int street)
        {
            int count = 0;
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73422)) || 
                    action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73438)))
                {
                    count++;
                }
            }
            return count > 1;
        }
        /// <summary>
        /// Returns the board card with the smallest RankOrder index, but only if no other visible
        /// card shares its rank character. Otherwise it returns null. For example, if the
        /// lowest-index rank appears on two flop cards, count reaches 2 and the result is null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetUniqueTopCard(HandContext context, int street)
        {
            List<string> cards = new List<string>();

            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            // Street 2 adds the turn and street 3 also adds the river, so the set of cards grows
            // with the street.
            if (street >= 2)
            {
                cards.Add(context.BoardCards[2].Substring(0, 2));
            }
            if (street >= 3)
            {
                cards.Add(context.BoardCards[3].Substring(0, 2));
            }
            // Find the card with the lowest rank index.
            string found = cards[0];
            foreach (string card in cards)
            {
                int cardIndex = RankTables.RankOrder.IndexOf(card[0].ToString());
                int foundIndex = RankTables.RankOrder.IndexOf(found[0].ToString());
                // The comparison is strict, so on a tie the earliest card in the list is kept as
                // the one found.
                if (cardIndex < foundIndex)
                {
                    found = card;
                }
            }
            // Make sure that value is only visible once.
            int count = 0;
            foreach (string card in cards)
            {
                if (card[0].Equals(found[0]))
                {
                    count++;
                }
            }
            if (count == 1)
            {
                return found;
            }
            return null;
        }
        /// <summary>
        /// Returns the board ranks that are neither the lowest nor the highest RankOrder index,
        /// keeping only those ranks that appear on exactly one visible card. Each result entry is a
        /// single rank character, not a two-character card.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetMiddleRanks(HandContext context, int street)
        {
            List<string> cards = new List<string>();

            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            if (street >= 2)
            {
                cards.Add(context.BoardCards[2].Substring(0, 2));
            }
            if (street >= 3)
            {
                cards.Add(context.BoardCards[3].Substring(0, 2));
            }
            // Make a list of all values.
            List<string> ranks = new List<string>();
            foreach (string card in cards)
            {
                // Duplicate ranks are collapsed here, so a paired board gives fewer ranks than
                // cards.
                if (!ranks.Contains(card[0].ToString()))
                {
                    ranks.Add(card[0].ToString());
                }
            }

            // Sort it by rank index, from lowest to highest.
            for (int i = 0; i < ranks.Count - 1; i++)
            {
                int min = i;
                for (int j = i + 1; j < ranks.Count; j++)
                {
                    if (RankTables.RankOrder.IndexOf(ranks[j]) <
                        RankTables.RankOrder.IndexOf(ranks[min]))
                    {
                        min = j;
                    }
                }
                if (min != i)
                {
                    string swap = ranks[min];
                    ranks[min] = ranks[i];
                    ranks[i] = swap;
                }
            }
            // Add all but the lowest and highest value to our return value.
            // return it.
            List<string> result = new List<string>();
            // With two or fewer distinct ranks nothing lies between the lowest and highest, so an
            // empty list is returned.
            if (ranks.Count <= 2)
            {
                return new List<string>();
            }
            for (int i = 1; i < ranks.Count - 1; i++)
            {
                result.Add(ranks[i]);
            }
            // A rank is dropped when more than one visible card has it. The i-- after RemoveAt
            // stops the next entry from being skipped. For example, on a five-card board with
            // ranks at indexes 2, 5, 5, 8, 11, the middle ranks are 5 and 8, the rank at 5 is
            // removed, and only 8 is returned.
            for (int i = 0; i < result.Count; i++)
            {
                string rank = result[i];
                int count = 0;
                foreach (string card in cards)
                {
                    if (card[0].Equals(rank[0]))
                    {
                        rank = card;
                        count++;
                    }
                }
                if (count > 1)
                {
                    result.RemoveAt(i);
                    i--;
                }
            }
            return result;
        }
        /// <summary>
        /// Works like GetMiddleRanks but looks only at the three flop cards and keeps every rank
        /// except the one with the largest RankOrder index. It still drops any rank that appears on
        /// more than one flop card.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> GetRanksBelowTop(HandContext context)
        {
            List<string> cards = new List<string>();

            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            // Make a list of all values.
            List<string> ranks = new List<string>();
            foreach (string card in cards)
            {
                if (!ranks.Contains(card[0].ToString()))
                {
                    ranks.Add(card[0].ToString());
                }
            }

            // Sort it by rank index, from lowest to highest.
            for (int i = 0; i < ranks.Count - 1; i++)
            {
                int min = i;
                for (int j = i + 1; j < ranks.Count; j++)
                {
                    if (RankTables.RankOrder.IndexOf(ranks[j]) <
                        RankTables.RankOrder.IndexOf(ranks[min]))
                    {
                        min = j;
                    }
                }
                if (min != i)
                {
                    string swap = ranks[min];
                    ranks[min] = ranks[i];
                    ranks[i] = swap;
                }
            }
            // Add all but the highest value to our return value.
            // return it.
            List<string> result = new List<string>();
            // The flop always adds three cards, so ranks has between one and three entries here,
            // and this branch does not fire for such a board.
            if (ranks.Count < 1)
            {
                return new List<string>();
            }

            
            // Leaving out the last sorted entry removes only the rank with the largest index. For
            // flop indexes 3, 7 and 10 the result before the duplicate filter holds the ranks at 3
            // and 7.
            for (int i = 0; i < ranks.Count - 1; i++)
            {
                result.Add(ranks[i]);
            }

            // Removes ranks that appear on more than one flop card, for example both cards of a
            // flop pair, and steps i back so the next entry is still checked.
            for (int i = 0; i < result.Count; i++)
            {
                string rank = result[i];
                int count = 0;
                foreach (string card in cards)
                {
                    if (card[0].Equals(rank[0]))
                    {
                        rank = card;
                        count++;
                    }
                }
                if (count > 1)
                {
                    result.RemoveAt(i);
                    i--;
                }
            }
            return result;
        }
        /// <summary>
        /// Sorts the distinct visible ranks and picks the one at position floor(count / 2). It
        /// returns the single board card of that rank, or null when more than one card shares it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetUniqueMedianCard(HandContext context, int street)
        {
            List<string> cards = new List<string>();

            cards.Add(context.BoardCards[1].Substring(0, 2));
            cards.Add(context.BoardCards[1].Substring(2, 2));
            cards.Add(context.BoardCards[1].Substring(4, 2));
            if (street >= 2)
            {
                cards.Add(context.BoardCards[2].Substring(0, 2));
            }
            if (street >= 3)
            {
                cards.Add(context.BoardCards[3].Substring(0, 2));
            }
            // Make a list of all values.
            List<string> ranks = new List<string>();
            foreach (string card in cards)
            {
                if (!ranks.Contains(card[0].ToString()))
                {
                    ranks.Add(card[0].ToString());
                }
            }
            // Sort it by rank index, from lowest to highest.
            for (int i = 0; i < ranks.Count - 1; i++)
            {
                int min = i;
                for (int j = i + 1; j < ranks.Count; j++)
                {
                    if (RankTables.RankOrder.IndexOf(ranks[j]) <
                        RankTables.RankOrder.IndexOf(ranks[min]))
                    {
                        min = j;
                    }
                }
                if (min != i)
                {
                    string swap = ranks[min];
                    ranks[min] = ranks[i];
                    ranks[i] = swap;
                }
            }
            // Find the middle value.
            string median = ranks[(int)Math.Floor((double)ranks.Count / 2)];
            // Make sure it is the only one visible.
            string match = null;
            int count = 0;
            foreach (string card in cards)
            {
                if (card[0].Equals(median[0]))
                {
                    match = card;
                    count++;
                }
            }
            // A count above one means the board pairs that rank, and the method then returns null
            // rather than one of the paired cards.
            if(count == 1)
            {
                return match;
            }
            return null;
        }
        /// <summary>
        /// Scans every recorded action in the hand, not just one street, and returns true only when
        /// exactly one has type 73450. Zero such actions or two or more both give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasOneMarkedAction(HandContext context)
        {
            int count = 0;
            foreach (ActionRecord action in context.Actions)
            {
                if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73450)))
                {
                    count++;
                }
            }
            return count == 1;
        }
        /// <summary>
        /// Only the player's first action on the street decides the result. It is true when that
        /// action has type 73466 or type 73478, and false when it has another type or the player
        /// did not act.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsPassiveAction(HandContext context, PlayerState player, int street)
        {
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(player.Name))
                {
                    return action.ActionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73466)) || action.ActionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73478));
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true when the player has an action of type 73494 on the street and, at that
        /// point or later, an action of type 73510. The flag is set before the second test within
        /// the same iteration, and it is never cleared, so any number of actions may come between
        /// the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasBetThenCallSequence(HandContext context, PlayerState player, int street)
        {
            bool seenFirst = false;
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(player.Name))
                {
                    if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73494)))
                    {
                        seenFirst = true;
                    }
                    if (seenFirst && action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73510)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Tests only the player's first action on the street against type 73524. Later actions by
        /// the player are never looked at.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FirstActionMatches(HandContext context, PlayerState player, int street)
        {
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(player.Name))
                {
                    return action.ActionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73524));
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the dealer to be the player named on the last action of type 73536 anywhere in the
        /// hand, since each match overwrites the earlier one. If there is no such action, the
        /// result is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsDealer(HandContext context, PlayerState player)
        {
            // Find out who the dealer is.
            string dealer = null;
            foreach (ActionRecord action in context.Actions)
            {
                if (action.ActionType.Equals(SwhgXoAbe4fFDBcub5V.StringTable.Get(73536)))
                {
                    dealer = action.PlayerName;
                }
            }
            // See if that player's name is the same as the given player's.
            if (dealer != null && dealer.Equals(player.Name))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Tracks whether the hero's latest action on the street has type 73552 and whether the
        /// given player's latest action has type 73568. It returns true the first moment both hold
        /// together. Each flag is overwritten by that person's next action, so only the most recent
        /// action of each counts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasPositionAdvantage(HandContext context, PlayerState player, int street)
        {
            bool heroMatched = false;
            bool playerMatched = false;
            foreach (ActionRecord action in context.StreetActions[street])
            {
                // The hero is tested first, so if player.Name equals HeroName every action goes to
                // this branch, and playerMatched stays false.
                if (action.PlayerName.Equals(context.HeroName))
                {
                    heroMatched = action.ActionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73552));
                    if (heroMatched & playerMatched)
                    {
                        return true;
                    }
                }
                else if (action.PlayerName.Equals(player.Name))
                {
                    playerMatched = action.ActionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73568));
                    if (heroMatched & playerMatched)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when either hole card has the same rank character as the board's unique
        /// median card from GetUniqueMedianCard. When that method returns null, for example on a
        /// board that pairs the median rank, the result is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool BlocksUniqueMedianCard(HandContext context, int street, string firstCard, string secondCard)
        {
            string card = null;
            if ((card = GetUniqueMedianCard(context, street)) != null)
            {
                if (firstCard[0].Equals(card[0]) || secondCard[0].Equals(card[0]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same test as BlocksUniqueMedianCard but against GetUniqueTopCard, the unpaired card with
        /// the smallest RankOrder index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool BlocksUniqueTopCard(HandContext context, int street, string firstCard, string secondCard)
        {
            string card = null;
            if ((card = GetUniqueTopCard(context, street)) != null)
            {
                if (firstCard[0].Equals(card[0]) || secondCard[0].Equals(card[0]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Follows only the hero's and the given player's actions on the street, in order, and
        /// records which of the two last opened. An opening is type 73612 for the hero or 73640 for
        /// the player, or also 73624 or 73652 when includeSecondAction is true. heroToAct chooses
        /// who must answer an opening by the other, with type 73584 for the hero or 73598 for the
        /// player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasCheckRaiseOpportunity(HandContext context, int street, PlayerState player, bool heroToAct, bool includeSecondAction)
        {
            bool heroOpened = false;
            bool playerOpened = false;
            foreach (ActionRecord action in context.StreetActions[street])
            {
                if (action.PlayerName.Equals(context.HeroName) || action.PlayerName.Equals(player.Name))
                {
                    string actionType = action.ActionType;
                    // Bet, checkraise.
                    if ((playerOpened && action.PlayerName.Equals(context.HeroName) && actionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73584))) & heroToAct)
                    {
                        return true;
                    }
                    else if (heroOpened && action.PlayerName.Equals(player.Name) && actionType.Equals(
                        SwhgXoAbe4fFDBcub5V.StringTable.Get(73598)) && !heroToAct)
                    {
                        return true;
                    }

                    if (action.PlayerName.Equals(context.HeroName))
                    {
                        heroOpened = actionType.Equals(
                            SwhgXoAbe4fFDBcub5V.StringTable.Get(73612)) || (includeSecondAction && actionType.Equals(
                            SwhgXoAbe4fFDBcub5V.StringTable.Get(73624)));
                        // Any action by the hero resets the player's opening, so only an opening
                        // immediately followed by the other person's reply can match. For example,
                        // player opens, hero acts with something else, then hero acts with 73584:
                        // this gives false.
                        playerOpened = false;
                    }
                    else
                    {
                        playerOpened = actionType.Equals(
                            SwhgXoAbe4fFDBcub5V.StringTable.Get(73640)) || (includeSecondAction && actionType.Equals(
                            SwhgXoAbe4fFDBcub5V.StringTable.Get(73652)));
                        heroOpened = false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Always returns a new empty list, whatever the context and street.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetNoRanks(HandContext context, int street)
        {
            return new List<string>();
        }
        /// <summary>
        /// Figures out the strength of the hand. This is most important in postflop
        /// situations when we must decide whether we should continue betting against
        /// one another.
        /// </summary>
        /// <param name="board"></param>
        /// <param name="holeCards"></param>
        /// <param name="street"></param>
        /// <returns></returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int EvaluateHandStrength(string board, string holeCards, int street /* 1 = flop, 2 = turn */)
        {
            // A quick conversion approach to turn the character hands to
            // integers.
            HandEvaluationResults.HandEvaluationResult evaluation = new HandEvaluationResults.HandEvaluationResult();
            // holeCards is read as two cards of two characters each, so it must hold at least four
            // characters.
            int[] hole = new int[2];
            int[] boardCards = new int[5];

            hole[0] = HandEvaluator.ParseCard(holeCards[0], holeCards[1]);
            hole[1] = HandEvaluator.ParseCard(holeCards[2], holeCards[3]);
            if(street == 1)
            {
                if(board != null && board.Length >= 1)
                {
                    boardCards[0] = HandEvaluator.ParseCard(board[0], board[1]);
                }
                if (board != null && board.Length >= 3)
                {
                    boardCards[1] = HandEvaluator.ParseCard(board[2], board[3]);
                }
                if (board != null && board.Length >= 5)
                {
                    boardCards[2] = HandEvaluator.ParseCard(board[4], board[5]);
                }

                // On the flop the turn and river slots are set to -1. Slots whose board characters
                // are absent stay at the array default of 0.
                boardCards[3] = -1;
                boardCards[4] = -1;
            }
            else if (street == 2)
            {
                if (board != null && board.Length >= 1)
                {
                    boardCards[0] = HandEvaluator.ParseCard(board[0], board[1]);
                }
                if (board != null && board.Length >= 3)
                {
                    boardCards[1] = HandEvaluator.ParseCard(board[2], board[3]);
                }
                if (board != null && board.Length >= 5)
                {
                    boardCards[2] = HandEvaluator.ParseCard(board[4], board[5]);
                }
                if (board != null && board.Length >= 7)
                {
                    boardCards[3] = HandEvaluator.ParseCard(board[6], board[7]);
                }
                // On the turn only the river slot is set to -1, and the turn card comes from
                // characters 6 and 7 of the board string.
                boardCards[4] = -1;
            }
            else
            {
                return 0;
            }

            // Make sure the board cards and the hole cards are unique.
            if (hole[0] == boardCards[0] || hole[0] == boardCards[1] ||
                hole[0] == boardCards[2] || hole[0] == boardCards[3] ||
                hole[1] == boardCards[0] || hole[1] == boardCards[1] ||
                hole[1] == boardCards[2] || hole[1] == boardCards[3])
            {
                return 0;
            }
            // Evaluate the board.
            HandEvaluator.Evaluate(
                hole[0], hole[1],
                boardCards[0], boardCards[1], boardCards[2],
                boardCards[3], boardCards[4],
                evaluation
                );
            
            // Evaluate our hand strength.
            int madeScore = 0;
            int drawScore = 0;
            int extraDrawScore = 0;
            int pairScore = 0;

            // Trips or two pair score only when PairOuts is at least 3 or the board is monotone.
            // Trips score 7 on the flop and 10 on the turn, and two pair scores 4.
            if (evaluation.PairOuts >= 3 || evaluation.IsMonotone)
            {
                if (evaluation.Rank == Calculator.postflophand.k3ofKind)
                {
                    if (street == 1)
                    {
                        madeScore = 7;
                    }
                    else if (street == 2)
                    {
                        madeScore = 10;
                    }
                }
                else if (evaluation.Rank == Calculator.postflophand.k2Pair)
                {
                    madeScore = 4;
                }
            }

            // Draw scores are skipped for straight flush, four of a kind, full house and flush
            // ranks, and when PairOuts is 4 or more.
            if (evaluation.Rank != Calculator.postflophand.kStraightFlush && 
                evaluation.Rank != Calculator.postflophand.k4ofKind && 
                evaluation.Rank != Calculator.postflophand.kFullHouse &&
                evaluation.Rank != Calculator.postflophand.kFlush && 
                evaluation.PairOuts < 4)
            {
                // The first two branches differ only in whether BackdoorStraightOuts equals 2.
                // Both give drawScore 9, but the extra score is 6 in the first and 3 in the
                // second, and only when the rank is not a straight and PairOuts is below 3.
                if ((evaluation.HasFlushDraw && evaluation.BackdoorStraightOuts != 2) ||
                    (evaluation.HasStraightDraw && evaluation.OuterCards == 1 && evaluation.IsPaired && evaluation.BackdoorStraightOuts != 2))
                {
                    drawScore = 9;
                    if (evaluation.Rank != Calculator.postflophand.kStraight &&
                        evaluation.PairOuts < 3)
                    {
                        extraDrawScore = 6;
                    }
                }
                else if ((evaluation.HasFlushDraw && evaluation.BackdoorStraightOuts == 2) ||
                    (evaluation.HasStraightDraw && evaluation.OuterCards == 1 && evaluation.IsPaired && evaluation.BackdoorStraightOuts == 2))
                {
                    drawScore = 9;
                    if (evaluation.Rank != Calculator.postflophand.kStraight &&
                        evaluation.PairOuts < 3)
                    {
                        extraDrawScore = 3;
                    }
                }
                else if (evaluation.HasStraightDraw && evaluation.OuterCards == 1)
                {
                    drawScore = 9;
                }
                else if (evaluation.IsPaired && evaluation.BackdoorStraightOuts != 2 &&
                    evaluation.Rank != Calculator.postflophand.kStraight &&
                    evaluation.PairOuts < 3)
                {
                    extraDrawScore = 8;
                }
                else if (evaluation.IsPaired && evaluation.BackdoorStraightOuts == 2 &&
                    evaluation.Rank != Calculator.postflophand.kStraight &&
                    evaluation.PairOuts < 3)
                {
                    extraDrawScore = 4;
                }
            }
            // A pair gives pairScore 2 at RankStrength 2 and 5 at RankStrength 1. Any other
            // strength leaves it at 0.
            if (evaluation.Rank == Calculator.postflophand.kPair)
            {
                // At least it has a pair! Now figure out how strong
                // that pair is.
                if (evaluation.RankStrength == 2)
                {
                    pairScore = 2;
                }
                else if (evaluation.RankStrength == 1)
                {
                    pairScore = 5;
                }
            }
            else if (evaluation.Rank == Calculator.postflophand.kNoPair)
            {
                // With no pair, pairScore is 6 when both KickerValue and FourOfKindValue are 0. It
                // is 3 when exactly one of them is 0.
                if (evaluation.KickerValue == 0 && evaluation.FourOfKindValue == 0)
                {
                    pairScore = 6;
                }
                else if (evaluation.KickerValue == 0 || evaluation.FourOfKindValue == 0)
                {
                    pairScore = 3;
                }
            }
            // PairOuts of 4 wipes out pairScore, 3 takes 2 off, and 2 takes 1 off. A monotone
            // board then takes off 1 more.
            if (evaluation.PairOuts == 4)
            {
                pairScore = 0;
            }
            else if(evaluation.PairOuts == 3)
            {
                pairScore -= 2;
            }
            else if(evaluation.PairOuts == 2)
            {
                pairScore--;
            }

            if(evaluation.IsMonotone)
            {
                pairScore--;
            }
            
            // The subtractions can push pairScore below zero, for example a pairScore of 2 with
            // PairOuts 3 and a monotone board gives -1, so it is clamped to 0 here.
            if(pairScore < 0)
            {
                pairScore = 0;
            }
            // Worked example: a flop pair at RankStrength 1 with a flush draw,
            // BackdoorStraightOuts 0 and PairOuts 0 gives 0 + 9 + 6 + 5 = 20. Higher sums are
            // capped at 21.
            return Math.Min(madeScore + drawScore + extraDrawScore + pairScore, 21);
        }
    }
}
