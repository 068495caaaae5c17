/*
 * Sorts the selected player's hands into groups using hand predicates, totals each group's
 * winnings and all-in equity, and chooses one group per analysis through small decision trees.
 * CreateGroup does the shared work: every Build method passes it a predicate along with the same
 * filter parameters, then sets label, category and messages on the result. The choice between
 * groups depends on the sign of ExpectedValue, on hand counts and on AverageEquity. Each stricter
 * predicate adds conditions to a looser one, so its hands are a subset of the looser group's
 * hands. GetGroupsByStage collects the builders' results by stage, and FormatMessages turns a
 * candidate's messages into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster2._5;
using LeakBuster;
using LeakBuster.BL;
namespace PokerStrategy
{
    internal partial class ActionCandidate
    {
        /// <summary>
        /// Sets up an empty candidate. Rank starts as NaN, and nothing in this file assigns it, so
        /// groups built here keep NaN.
        /// </summary>
        public ActionCandidate()
        {
            this.Messages = new List<KeyValuePair<string, string[]>>();
            this.Rank = double.NaN;
            this.Actions = new List<HandHistoryAnalysis.PlayerHandStats>();

        }

        /// <summary>
        /// Test that CreateGroup applies to each selected hand. The predicate methods below are
        /// passed to it as method groups.
        /// </summary>
        private delegate bool HandPredicate(IHM2PlayerHand hand);

        /// <summary>
        /// Returns the group for the first filter only when its ExpectedValue is negative.
        /// Otherwise it returns null. Filters 2 and 3 are built only after filter 1 is negative. If
        /// both are negative, filter 1 is returned. If only filter 2 is negative, it wins. If only
        /// filter 3 is negative, filter 4 is tried and wins when it is also negative; otherwise
        /// filter 3 is returned. If neither 2 nor 3 is negative, control falls through to null. All
        /// groups share the same subject as their Label.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ActionCandidate BuildBetCallGroup(LeakBuster2._5.Stake stake, bool preflopFold, bool chkRaised, bool preflopBet, string hiLowValue, bool useFilteredHands, DateTime sDate, DateTime eDate,
            int HandType)
        {
            var subject = LocalText.StringTable.Get(792890);

            ActionCandidate.RaiseLog(subject);
            // All message texts are fetched up front, even though filters 2 to 4 may never be
            // built.
            var a = LocalText.StringTable.Get(792968);
            var b = LocalText.StringTable.Get(792980);
            var c = LocalText.StringTable.Get(792992);
            var d = LocalText.StringTable.Get(793004);

            var Filter1 = ActionCandidate.CreateGroup(ActionCandidate.PassesStep8Filter1, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
            ActionCandidate.AddMessage(Filter1, a);
            Filter1.Label = subject;

            if (Filter1.ExpectedValue < 0)
            {
                var Filter2 = ActionCandidate.CreateGroup(ActionCandidate.PassesStep8Filter2, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
                ActionCandidate.AddMessage(Filter2, b);
                Filter2.Label = subject;

                var Filter3 = ActionCandidate.CreateGroup(ActionCandidate.PassesStep8Filter3, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
                ActionCandidate.AddMessage(Filter3, c);
                Filter3.Label = subject;

                if (Filter2.ExpectedValue < 0 && Filter3.ExpectedValue < 0)
                    return Filter1;
                if (Filter2.ExpectedValue < 0)
                    return Filter2;
                if (Filter3.ExpectedValue < 0)
                {
                    var Filter4 = ActionCandidate.CreateGroup(ActionCandidate.PassesStep8Filter4, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
                    ActionCandidate.AddMessage(Filter4, d);
                    Filter4.Label = subject;

                    if (Filter4.ExpectedValue < 0)
                        return Filter4;
                    return Filter3;
                }
            }

            return null;
        }

        /// <summary>
        /// Requires the exact made-hand value, voluntary money in the pot, one of two street action
        /// codes and one of four highest flop ranks. IsStrongHoleHand repeats this test and adds
        /// one more condition.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsPremiumHand(IHM2PlayerHand hand)
        {
            return hand.FlopMadeHandValueInt == 20
                && hand.DidVPIP
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1), 28, 33)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetHighestFlopRank(hand), 11, 10, 9, 8);
        }

        /// <summary>
        /// Same test as IsPremiumHand plus not being in position on the flop. Every hand it accepts
        /// is therefore also accepted by IsPremiumHand.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsStrongHoleHand(IHM2PlayerHand hand)
        {
            return hand.FlopMadeHandValueInt == 20
                && hand.DidVPIP
                && !HandHistoryAnalysis.PlayerHandStats.IsInPositionOnFlop(hand)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1), 28, 33)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetHighestFlopRank(hand), 11, 10, 9, 8);
        }

        /// <summary>
        /// Builds a broad group and a narrower group from the two predicates above and returns one
        /// of them. Any null result comes from the first branch.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ActionCandidate BuildCheckGroup(
            LeakBuster2._5.Stake stake, bool preflopFold, bool chkRaised, bool preflopBet, string hiLowValue, bool useFilteredHands, DateTime sDate, DateTime eDate,
            int HandType)
        {
            var subject = LocalText.StringTable.Get(793016);

            ActionCandidate.RaiseLog(subject);
            var Criteria = LocalText.StringTable.Get(793136);
            var a = LocalText.StringTable.Get(793360);
            var b = LocalText.StringTable.Get(793372);

            var LessInfo_IPOP_QQQ = ActionCandidate.CreateGroup(ActionCandidate.IsPremiumHand, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
            ActionCandidate.AddMessage(LessInfo_IPOP_QQQ, a);
            LessInfo_IPOP_QQQ.Category = Criteria;
            LessInfo_IPOP_QQQ.Label = subject;

            // The equity message is added only above 50, using the average rounded to a whole
            // number; for example, 57.6 is reported as "58".
            if (LessInfo_IPOP_QQQ.AverageEquity > 50)
            {
                ActionCandidate.AddMessageWithArgument(LessInfo_IPOP_QQQ, LocalText.StringTable.Get(793384)
                    , System.Math.Round(LessInfo_IPOP_QQQ.AverageEquity).ToString());
            }

            var LessInfo_IPOP_QQQ_NOT_AllInVPIP = ActionCandidate.CreateGroup(ActionCandidate.IsStrongHoleHand, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
            ActionCandidate.AddMessage(LessInfo_IPOP_QQQ_NOT_AllInVPIP, b);
            LessInfo_IPOP_QQQ_NOT_AllInVPIP.Category = Criteria;
            LessInfo_IPOP_QQQ_NOT_AllInVPIP.Label = subject;

            if (LessInfo_IPOP_QQQ_NOT_AllInVPIP.AverageEquity > 50)
            {
                ActionCandidate.AddMessageWithArgument(LessInfo_IPOP_QQQ_NOT_AllInVPIP, LocalText.StringTable.Get(793396)
                    , System.Math.Round(LessInfo_IPOP_QQQ_NOT_AllInVPIP.AverageEquity).ToString());
            }

            // When the broad group loses, the narrower group is returned only if it holds at least
            // half as many hands, using integer division. With 7 broad hands the threshold is 3,
            // so 3 narrow hands qualify and 2 lead to null. When the broad group does not lose, a
            // losing narrow group wins. Otherwise the group with more hands wins, and a tie goes
            // to the narrow group.
            if (LessInfo_IPOP_QQQ.ExpectedValue < 0)
            {
                if (LessInfo_IPOP_QQQ_NOT_AllInVPIP.Actions.Count >= LessInfo_IPOP_QQQ.Actions.Count / 2)
                    return LessInfo_IPOP_QQQ_NOT_AllInVPIP;
            }
            else if (LessInfo_IPOP_QQQ_NOT_AllInVPIP.ExpectedValue < 0)
                return LessInfo_IPOP_QQQ_NOT_AllInVPIP;
            else if (LessInfo_IPOP_QQQ.Actions.Count > LessInfo_IPOP_QQQ_NOT_AllInVPIP.Actions.Count)
                return LessInfo_IPOP_QQQ;
            else
                return LessInfo_IPOP_QQQ_NOT_AllInVPIP;

            return null;
        }

        /// <summary>
        /// Joins the candidate's messages into one string, each translated by its key. A new line
        /// goes between messages only once the text so far contains something other than white
        /// space. A message with no arguments is translated as is. Otherwise its string array is
        /// passed to string.Format, and array covariance makes each element fill one placeholder in
        /// order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static string FormatMessages(ActionCandidate candidate)
        {
            var text = "";

            foreach (var message in candidate.Messages)
            {
                if (!string.IsNullOrWhiteSpace(text))
                    text += Environment.NewLine;

                if (message.Value.Length == 0)
                    text += Localization.Localizer.Translate(message.Key);
                else
                    text += string.Format(Localization.Localizer.Translate(message.Key), message.Value);
            }

            return text;
        }

        /// <summary>
        /// Same conditions as IsDrawingHand plus not being in position on the flop.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsDrawingHandNoBluff(IHM2PlayerHand hand)
        {
            return (hand.FlopMadeHandValueInt == 21 || hand.FlopMadeHandValueInt == 22)
                && hand.DidVPIP
                && !HandHistoryAnalysis.PlayerHandStats.IsInPositionOnFlop(hand)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1), 28, 33)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetHighestFlopRank(hand), 11, 10, 9, 8);
        }

        /// <summary>
        /// Same conditions as IsDrawingHandNoBluff plus StreetWentAllInAsInt equal to 2. Its hands
        /// are therefore a subset of both drawing-hand predicates.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsDrawingHandAllInCall(IHM2PlayerHand hand)
        {
            return (hand.FlopMadeHandValueInt == 21 || hand.FlopMadeHandValueInt == 22)
                && hand.DidVPIP
                && !HandHistoryAnalysis.PlayerHandStats.IsInPositionOnFlop(hand)
                && hand.StreetWentAllInAsInt == 2
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1), 28, 33)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetHighestFlopRank(hand), 11, 10, 9, 8);
        }

        /// <summary>
        /// Starts from the broadest drawing-hand group and returns at most one group, which carries
        /// its own message.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static ActionCandidate BuildFoldGroup(
            LeakBuster2._5.Stake stake, bool preflopFold, bool chkRaised, bool preflopBet, string hiLowValue, bool useFilteredHands, DateTime sDate, DateTime eDate,
            int HandType)
        {
            var subject = LocalText.StringTable.Get(793408);

            ActionCandidate.RaiseLog(subject);
            var Criteria = LocalText.StringTable.Get(793578);

            var LessInfo_IPOP = ActionCandidate.CreateGroup(ActionCandidate.IsDrawingHand, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
            LessInfo_IPOP.Category = Criteria;
            LessInfo_IPOP.Label = subject;

            // A group with no hands has an ExpectedValue of 0, so it never enters this branch and
            // reaches the count check below instead.
            if (LessInfo_IPOP.ExpectedValue < 0)
            {
                var LessInfo_IPOP_NOT_AllInVPIP = ActionCandidate.CreateGroup(ActionCandidate.IsDrawingHandNoBluff, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
                LessInfo_IPOP_NOT_AllInVPIP.Category = Criteria;
                LessInfo_IPOP_NOT_AllInVPIP.Label = subject;

                // Integer division again: with 9 broad hands the cut-off is 4. A narrower group of
                // 4 or fewer hands makes the all-in group the answer instead.
                if (LessInfo_IPOP_NOT_AllInVPIP.Actions.Count <= LessInfo_IPOP.Actions.Count / 2)
                {
                    var LessInfo_IPOP_WithHU = ActionCandidate.CreateGroup(ActionCandidate.IsDrawingHandAllInCall, stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType);
                    LessInfo_IPOP_WithHU.Category = Criteria;
                    LessInfo_IPOP_WithHU.Label = subject;

                    // The choice between the two message texts depends on the all-in group's
                    // average equity, split at 40. The average is passed unrounded here, unlike in
                    // BuildCheckGroup.
                    if (LessInfo_IPOP_WithHU.AverageEquity <= 40)
                        ActionCandidate.AddMessageWithArgument
                            (LessInfo_IPOP_WithHU
                            , LocalText.StringTable.Get(793782)
                            , LessInfo_IPOP_WithHU.AverageEquity.ToString());
                    else
                        ActionCandidate.AddMessageWithArgument
                            (LessInfo_IPOP_WithHU
                            , LocalText.StringTable.Get(793794)
                            , LessInfo_IPOP_WithHU.AverageEquity.ToString());

                    return LessInfo_IPOP_WithHU;
                }

                // Reached when the narrower group holds more than half of the broad group's hands;
                // that group is returned with its own message.
                ActionCandidate.AddMessage(LessInfo_IPOP_NOT_AllInVPIP, LocalText.StringTable.Get(793806));
                return LessInfo_IPOP_NOT_AllInVPIP;
            }

            // When the broad group does not lose, it is still reported if it has any hands; only
            // an empty group yields null.
            if (LessInfo_IPOP.Actions.Count > 0)
            {
                ActionCandidate.AddMessage(LessInfo_IPOP, LocalText.StringTable.Get(793818));
                return LessInfo_IPOP;
            }

            return null;
        }

        /// <summary>
        /// The loosest drawing-hand test: either of two made-hand values, voluntary money in the
        /// pot, one of two street action codes, and one of four highest flop ranks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsDrawingHand(IHM2PlayerHand hand)
        {
            return (hand.FlopMadeHandValueInt == 21 || hand.FlopMadeHandValueInt == 22)
                && hand.DidVPIP
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetStreetActionCode(hand, 1), 28, 33)
                && CollectionUtilities.ArrayMatching.IsOneOf(PokerHandFilters.HandStatistics2.GetHighestFlopRank(hand), 11, 10, 9, 8);
        }

        /// <summary>
        /// Picks the set of builders from preflopActionsTaken. Values 0 to 3 each map to a fixed
        /// list, and any other value returns an empty list. Builder results go in unchanged, so the
        /// list can contain nulls, and callers must check each entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<ActionCandidate> GetGroupsByStage(
            int preflopActionsTaken,
            LeakBuster2._5.Stake stake, bool preflopFold, bool chkRaised, bool preflopBet, string hiLowValue, bool useFilteredHands, DateTime sDate, DateTime eDate,
            int HandType)
        {
            var result = new List<ActionCandidate>();

            if (preflopActionsTaken == 0)
            {
                result.Add(ChooseDecision(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    PickBestNode(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    EvaluateThreeBetLeak(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    FindOpenRaiseLeak(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    BuildCandidate(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
            }
            else if (preflopActionsTaken == 1)
            {
                result.Add(BuildFoldGroup(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(BuildCheckGroup(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(BuildBetCallGroup(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    ChooseThreeBetLine(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    ChooseLine(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    FindFilteredReplacementHands(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(FindDrawHands(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
            }
            else if (preflopActionsTaken == 2)
            {
                result.Add(SelectRaiseOption(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(ChooseCounterLine(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(SelectPairedBoardOption(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
            }
            else if (preflopActionsTaken == 3)
            {
                result.Add(FindNegativeScoreHands(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(FindFlopBetHands(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(FindRiverCheckRaiseHands(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
                result.Add(
                    FindFlopCallHands(stake, preflopFold, chkRaised, preflopBet, hiLowValue, useFilteredHands, sDate, eDate, HandType));
            }

            // Logs each entry's message count and hand count, or placeholder text for null
            // entries.
            foreach (var example in result)
                Logger.Log(LocalText.StringTable.Get(793830) + (example == null ? LocalText.StringTable.Get(793864) : example.Messages.Count.ToString()) + LocalText.StringTable.Get(793876) + (example == null ? LocalText.StringTable.Get(793900) : example.Actions.Count.ToString()));

            return result;

        }

        /// <summary>
        /// Collects every selected hand that passes cond into a new candidate and fills in its
        /// totals. ExpectedValue is the sum of NetAmountWon, not an average. BlindsWonPercent is
        /// 100 times the mean NetBigBlindsWon; for example, hands netting 1.5, -0.5 and 2 big
        /// blinds total 3, giving 300 / 3 = 100. If an exception is thrown, it is logged and the
        /// partly filled candidate is still returned. In that case the averages below may never be
        /// computed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static ActionCandidate CreateGroup(
            ActionCandidate.HandPredicate cond,
            LeakBuster2._5.Stake stake, bool preflopFold, bool chkRaised, bool preflopBet, string hiLowValue, bool useFilteredHands, DateTime sDate, DateTime eDate,
            int HandType)
        {
            Logger.Log(LocalText.StringTable.Get(793912));

            var sRes = new ActionCandidate();

            try
            {
                // Overwrites defaults so the sums below start from zero. AverageEquity stays 0
                // when no hand has all-in equity.
                sRes.ExpectedValue = sRes.AverageEquity = 0;
                sRes.TotalEquity = 0;
                sRes.EquityCount = 0;
                double totalNetBBWon = 0;

                Logger.Log(LocalText.StringTable.Get(793946));

                // The hand source applies the date, stake, hand type, high/low and filtered-hand
                // settings, and receives !chkRaised as its third argument. The predicate then
                // narrows those hands further.
                foreach (var hand in HandSelection.HandSelector.SelectHands(
                    chkRaised, preflopBet, !chkRaised
                    , useFilteredHands, sDate, eDate, hiLowValue, stake
                    , HandType, LeakBusterModule.PTData.SelectedPlayerHands))
                {
                    if (cond(hand))
                    {
                        // Each matching hand is wrapped together with its game number so the group
                        // can refer back to the source hand.
                        var h = new HandHistoryAnalysis.PlayerHandStats();

                        h.sourceHand = hand;
                        h.PokerHand_ID = hand.GameNumber;

                        totalNetBBWon += (double)hand.NetBigBlindsWon;

                        sRes.ExpectedValue += (double)hand.NetAmountWon;

                        // Only hands with an all-in equity count toward the equity average.
                        // EquityCount can therefore be smaller than Actions.Count, and a group
                        // can have hands but an AverageEquity of 0.
                        if (hand.EquityPCTWhenAllin != 0)
                        {
                            sRes.EquityCount++;
                            sRes.TotalEquity += hand.EquityPCTWhenAllin;
                        }

                        sRes.Actions.Add(h);
                    }
                }

                Logger.Log(LocalText.StringTable.Get(793980));

                // The guard avoids dividing by zero for an empty group, whose BlindsWonPercent is
                // left unassigned here.
                if (sRes.Actions.Count > 0)
                {
                    sRes.BlindsWonPercent = (totalNetBBWon * 100) / sRes.Actions.Count;
                }

                // Averages only over hands that had an all-in equity. For example, equities of 60
                // and 30 among five matching hands give 90 / 2 = 45.
                if (sRes.EquityCount > 0)
                {
                    sRes.AverageEquity = sRes.TotalEquity / sRes.EquityCount;
                }

            }
            catch (Exception e)
            {
                Logger.LogAdvanced(e.ToString());
            }

            return sRes;
        }
    }

}
