/*
 * Picks one of up to four hand groups by the signs of their expected values, and tests whether a
 * hand has listed hole cards and called a preflop three-bet out of position. PickBestNode first
 * builds the called-three-bet group. Only when that group's expected value is negative does it
 * build three more groups, each holding a copy of the first group's Actions, and choose among
 * them. IsPremiumHoleCards reads its card list from the string table on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster.BL;
using LeakBuster2._5;
using HandHistoryAnalysis;

namespace PokerStrategy
{
    partial class ActionCandidate
    {
        internal static ActionCandidate PickBestNode(Stake stake, bool optionA, bool optionB, bool optionC, string filter, bool optionD, DateTime startDate, DateTime endDate, int count)
        {
            string label = LocalText.StringTable.Get(780480);
            RaiseLog(label);
            string calledText = LocalText.StringTable.Get(780566);
            string step8Text = LocalText.StringTable.Get(780578);
            string deepStackText = LocalText.StringTable.Get(780590);
            string foldedText = LocalText.StringTable.Get(780602);

            // The same stake, option, filter, date and count arguments go to every group, so the
            // groups differ only in their hand predicate.
            ActionCandidate soiled = CreateGroup(new HandPredicate(IsCalledThreeBetHand), stake, optionA, optionB, optionC, filter, optionD, startDate, endDate, count);
            soiled.Label = label;
            AddMessage(soiled, calledText);

            // A zero or positive expected value here skips the other groups entirely, and the
            // method returns null.
            if (soiled.ExpectedValue < 0.0)
            {
                ActionCandidate btn = CreateGroup(new HandPredicate(PassesStep8Filter), stake, optionA, optionB, optionC, filter, optionD, startDate, endDate, count);
                btn.Label = label;
                AddMessage(btn, step8Text);
                // A new list is made so this group's Actions is a separate list from the first
                // group's.
                btn.Actions = new List<PlayerHandStats>(soiled.Actions);

                ActionCandidate bb = CreateGroup(new HandPredicate(IsDeepStackThreeBetCall), stake, optionA, optionB, optionC, filter, optionD, startDate, endDate, count);
                bb.Label = label;
                AddMessage(bb, deepStackText);
                bb.Actions = new List<PlayerHandStats>(soiled.Actions);

                ActionCandidate sb = CreateGroup(new HandPredicate(IsFoldedToThreeBetHand), stake, optionA, optionB, optionC, filter, optionD, startDate, endDate, count);
                sb.Label = label;
                AddMessage(sb, foldedText);
                sb.Actions = new List<PlayerHandStats>(soiled.Actions);

                // Any expected value of exactly 0.0 matches none of these branches and falls
                // through to null. For example, btn -1, bb -2 and sb -3 returns sb, while sb 0.5
                // instead returns btn.
                if (btn.ExpectedValue < 0.0)
                {
                    if (bb.ExpectedValue < 0.0 && sb.ExpectedValue < 0.0)
                    {
                        return sb;
                    }
                    else if (bb.ExpectedValue < 0.0 && sb.ExpectedValue > 0.0)
                    {
                        return btn;
                    }
                    else if (bb.ExpectedValue > 0.0 && sb.ExpectedValue > 0.0)
                    {
                        return soiled;
                    }
                }
                else
                {
                    if (bb.ExpectedValue < 0.0 && sb.ExpectedValue > 0.0)
                    {
                        return bb;
                    }
                }
            }

            return null;
        }

        internal static bool IsPremiumHoleCards(IHM2PlayerHand hand)
        {
            List<string> premiumHands = new List<string>();
            // Steps of 8 give 8 entries, and the next loop's steps of 10 give 148, so 156 strings
            // are loaded.
            for (int id = 780614; id <= 780670; id += 8)
            {
                premiumHands.Add(LocalText.StringTable.Get(id));
            }
            for (int id = 780680; id <= 782150; id += 10)
            {
                premiumHands.Add(LocalText.StringTable.Get(id));
            }

            // The hand must match one listed string, have called the preflop three-bet, and not be
            // in position on the flop.
            return CollectionUtilities.ArrayMatching.IsOneOf(hand.HoleCardString, premiumHands.ToArray())
                && hand.CalledPreflopThreeBet && !PlayerHandStats.IsInPositionOnFlop(hand);
        }
    }
}
