/*
 * Turns an array of per-hand player records into one statistics object. BuildStats wraps the array
 * in a calculator, pulls dozens of counts and sums from it, and combines pairs of them into
 * rounded percentages or ratios stored in Rate1, Equity, Count and Metric01 to Metric39. The
 * calculator keeps the hand sequence and its count, both captured once in the constructor, and
 * every helper re-enumerates that same sequence with LINQ. Most ratios are computed only when
 * their divisor is nonzero; otherwise BuildStats never assigns that metric. No call order is
 * needed beyond constructing the calculator first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster.BL;

namespace HandStatistics
{
    internal class HandStatsCalculator
    {
        /// <summary>
        /// Reads the count cached by the constructor, so it is not recomputed if a lazily evaluated
        /// source would later yield a different number of hands.
        /// </summary>
        private int TotalHands => totalHands;
        private readonly int totalHands;
        /// <summary>
        /// Only the constructor assigns this in the code here. Every helper enumerates it again, so
        /// a deferred query passed in would run once per helper call.
        /// </summary>
        private IEnumerable<IHM2PlayerHand> playerHands;

        private IEnumerable<IHM2PlayerHand> PlayerHands => playerHands;

        /// <summary>
        /// Count() enumerates the source once here. BuildStats passes an array, so the count and
        /// every later enumeration see the same hands.
        /// </summary>
        public HandStatsCalculator(IEnumerable<IHM2PlayerHand> hm2PlayerHands)
        {
            playerHands = hm2PlayerHands;
            totalHands = playerHands.Count();
        }

        /// <summary>
        /// Each metric pairs an event count with its opportunity count. For example, 12 of 48
        /// opportunities becomes 25.0. Math.Round uses its default to-even midpoint rule, so an
        /// exact 12.25 rounds to 12.2.
        /// </summary>
        public static PokerHandFilters.HandStatistics2 BuildStats(IHM2PlayerHand[] hands)
        {
            var calculator = new HandStatsCalculator(hands);
            var stats = new PokerHandFilters.HandStatistics2();
            stats.Rate1 = calculator.SumNetAmountWon();
            // Only hands with nonzero all-in equity take part. A hand whose stored equity is
            // exactly 0 is left out of the average rather than pulling it down.
            IHM2PlayerHand[] allIn = hands.Where(h => h.EquityPCTWhenAllin != 0).ToArray();
            if (allIn.Length > 0)
            {
                // Equity values of 60 and 40 average to 50.0. When no hand qualifies, BuildStats
                // never assigns Equity.
                stats.Equity = (float)Math.Round(allIn.Average(h => (double)h.EquityPCTWhenAllin), 1);
            }
            stats.Count = calculator.GetTotalHands();
            // Metric01 to Metric03 divide by the total hand count with no guard. For an empty
            // array that is 0/0, which gives NaN in floating point.
            stats.Metric01 = calculator.AverageBigBlindsWon();
            stats.Metric02 = calculator.VpipPercent();
            stats.Metric03 = calculator.PfrPercent();
            stats.Metric04 = 0;
            // NaN compares unequal to 0, so this test alone does not keep Metric04 from receiving
            // a NaN result when Metric02 is NaN.
            if (stats.Metric02 != 0)
            {
                // Metric04 is PFR as a share of VPIP. With Metric02 at 25 and Metric03 at 20, the
                // result is 100 * 20 / 25 = 80.0.
                stats.Metric04 = (float)Math.Round(100 * stats.Metric03 / stats.Metric02, 1);
            }

            stats.Metric05 = calculator.ThreeBetPercent();
            // Held as double so the division below is floating point. For example, 12 cold calls
            // over 400 hands gives 3.0.
            double coldCalls = calculator.CountColdCalls();
            if (stats.Count != 0)
            {
                stats.Metric06 = (float)Math.Round((coldCalls * 100) / stats.Count, 1);
            }

            var facingThreeBet = calculator.CountFacingThreeBet();
            var fourBets = calculator.CountFourBets();
            if (facingThreeBet != 0)
            {
                // The 100d literal forces double arithmetic, since both counts are int and integer
                // division would truncate. For example, 5 four-bets over 20 spots gives 25.0.
                stats.Metric07 = (float)Math.Round(100d * fourBets / facingThreeBet, 1);
                if (stats.Metric07 != 0)
                {
                    // Metric08 scales Metric03 by Metric07 as a fraction. With 20 and 25 the
                    // result is 5.0. It is set only when the four-bet rate is nonzero, so a zero
                    // rate leaves it unassigned.
                    stats.Metric08 = (float)Math.Round((double)stats.Metric03 * stats.Metric07 / 100, 1);
                }
            }

            var squeezeOpp = calculator.CountSqueezeOpp();
            var squeezes = calculator.CountSqueezes();
            if (squeezeOpp != 0)
            {
                // Each count is cast to double before dividing. For example, 3 squeezes over 40
                // opportunities gives 7.5.
                stats.Metric09 = (float)Math.Round(((double)squeezes / squeezeOpp) * 100, 1);
            }

            var sawFlop = calculator.CountSawFlop();
            var sawFlopAndWon = calculator.CountSawFlopAndWon();
            var sawShowdown = calculator.CountSawShowdown();
            var sawShowdownAndWon = calculator.CountSawShowdownAndWon();
            // Metric10 and Metric11 share the saw-flop divisor and so share one guard. For
            // example, 40 flops, 12 showdowns and 18 wins give 30.0 and 45.0.
            if (sawFlop != 0)
            {
                stats.Metric10 = (float)Math.Round(((double)sawShowdown / sawFlop) * 100, 1);
                stats.Metric11 = (float)Math.Round(((double)sawFlopAndWon / sawFlop) * 100, 1);
            }

            if (sawShowdown != 0)
            {
                stats.Metric12 = (float)Math.Round((double)sawShowdownAndWon / sawShowdown * 100, 1);
            }

            // The call and raise values are sums of per-hand action counts. The bet and fold
            // values count hands whose flag is set, so a hand adds at most 1 to each bet or fold
            // total.
            double callFlop = calculator.SumCallFlop();
            double callTurn = calculator.SumCallTurn();
            double callRiver = calculator.SumCallRiver();
            double betFlop = calculator.CountBetFlop();
            double betTurn = calculator.CountBetTurn();
            double betRiver = calculator.CountBetRiver();
            if (callFlop + callTurn + callRiver != 0)
            {
                // Metric13 is a plain ratio rounded to two places, not a percentage, and its
                // numerator holds bets only. For example, 30 bets against 20 calls gives 1.5.
                stats.Metric13 = (float)Math.Round((betFlop + betTurn + betRiver) / (callFlop + callTurn + callRiver), 2);
            }

            double raiseFlop = calculator.SumRaiseFlop();
            double raiseTurn = calculator.SumRaiseTurn();
            double raiseRiver = calculator.SumRaiseRiver();
            double foldFlop = calculator.CountFoldFlop();
            double foldTurn = calculator.CountFoldTurn();
            double foldRiver = calculator.CountFoldRiver();
            // The guard tests the same summed action counts that form the divisor.
            if (callFlop + raiseFlop + foldFlop + betFlop + callTurn + raiseTurn + foldTurn + betTurn + callRiver + raiseRiver + foldRiver + betRiver != 0)
            {
                // Bets plus raises as a percentage of all twelve postflop action values. For
                // example, 36 aggressive actions out of 120 gives 30.0.
                stats.Metric14 = (float)Math.Round(((betFlop + betTurn + betRiver + raiseFlop + raiseTurn + raiseRiver) / (callFlop + raiseFlop + foldFlop + betFlop + callTurn + raiseTurn + foldTurn + betTurn + callRiver + raiseRiver + foldRiver + betRiver)) * 100, 1);
            }

            // Metric15 to Metric17 repeat the Metric14 formula for one street each, with each
            // guard testing that street's own four-term divisor.
            if (callFlop + foldFlop + betFlop + raiseFlop != 0)
            {
                stats.Metric15 = (float)Math.Round((betFlop + raiseFlop) / (callFlop + foldFlop + betFlop + raiseFlop) * 100, 1);
            }

            if (callTurn + foldTurn + betTurn + raiseTurn != 0)
            {
                stats.Metric16 = (float)Math.Round((betTurn + raiseTurn) / (callTurn + foldTurn + betTurn + raiseTurn) * 100, 1);
            }

            if (callRiver + foldRiver + betRiver + raiseRiver != 0)
            {
                stats.Metric17 = (float)Math.Round((betRiver + raiseRiver) / (callRiver + foldRiver + betRiver + raiseRiver) * 100, 1);
            }

            // Metric18 and Metric20 measure continuation bets against their opportunities.
            // Metric19 divides successes by bets made, not by opportunities.
            double flopCbetOpp = calculator.CountFlopCbetOpp();
            double flopCbets = calculator.CountFlopContinuationBets();
            double flopCbetSuccess = calculator.CountFlopContinuationBetSuccess();
            double turnCbets = calculator.CountTurnContinuationBets();
            double turnCbetOpp = calculator.CountTurnCbetOpp();
            if (flopCbetOpp != 0)
            {
                stats.Metric18 = (float)Math.Round((flopCbets / flopCbetOpp) * 100, 1);
            }

            if (flopCbets != 0)
            {
                stats.Metric19 = (float)Math.Round((flopCbetSuccess / flopCbets) * 100, 1);
            }

            if (turnCbetOpp != 0)
            {
                stats.Metric20 = (float)Math.Round((turnCbets / turnCbetOpp) * 100, 1);
            }

            // FlopCbetOopRatio already returns 0 when there are no opportunities and a fraction
            // between 0 and 1 otherwise, so it needs no guard here and is only scaled to a
            // percentage.
            stats.Metric21 = (float)Math.Round(calculator.FlopCbetOopRatio() * 100, 1);
            if (betTurn > 0)
            {
                // Overbets are measured against the hand count with the turn bet flag set. For
                // example, 4 overbets over 25 turn bets gives 16.0. The float cast makes the
                // division non-integer.
                stats.Metric22 = (float)Math.Round(calculator.CountTurnOverbets() * 100 / (float)betTurn, 1);
            }

            if (betRiver > 0)
            {
                stats.Metric23 = (float)Math.Round(calculator.CountRiverOverbets() * 100 / (float)betRiver, 1);
            }

            double flopCbetDefenseOpp = calculator.CountFlopCbetDefenseOpp();
            double flopCbetDefenseFolds = calculator.CountFlopCbetDefenseFolds();
            double flopRaiseDefenseFolds = calculator.CountFlopRaiseDefenseFolds();
            double flopRaiseDefenseOpp = calculator.CountFlopRaiseDefenseOpp();
            // Metric24 and Metric25 are fold rates against flop continuation bets and against flop
            // raises, each over its own opportunity count.
            if (flopCbetDefenseOpp != 0)
            {
                stats.Metric24 = (float)Math.Round(flopCbetDefenseFolds / flopCbetDefenseOpp * 100, 1);
            }

            if (flopRaiseDefenseOpp != 0)
            {
                stats.Metric25 = (float)Math.Round(flopRaiseDefenseFolds / flopRaiseDefenseOpp * 100, 1);
            }

            double stealOpportunities = calculator.CountStealOpportunities();
            double stealAttempts = calculator.CountStealAttempts();
            if (stealOpportunities != 0)
            {
                stats.Metric26 = (float)Math.Round(stealAttempts / stealOpportunities * 100, 1);
            }

            // Metric27 to Metric31 are raise-first-in rates by seat. Each rate uses only that
            // seat's own opening opportunities as its divisor.
            double openOppUtg = calculator.CountPreflopOpenOppUtg();
            double raiseFirstInUtg = calculator.CountRaiseFirstInUtg();
            if (openOppUtg != 0)
            {
                stats.Metric27 = (float)Math.Round(raiseFirstInUtg / openOppUtg * 100, 1);
            }

            double openOppHj = calculator.CountPreflopOpenOppHj();
            double raiseFirstInHj = calculator.CountRaiseFirstInHj();
            if (openOppHj != 0)
            {
                stats.Metric28 = (float)Math.Round(raiseFirstInHj / openOppHj * 100, 1);
            }

            double openOppCo = calculator.CountPreflopOpenOppCo();
            double raiseFirstInCo = calculator.CountRaiseFirstInCo();
            if (openOppCo != 0)
            {
                stats.Metric29 = (float)Math.Round(raiseFirstInCo / openOppCo * 100, 1);
            }

            double openOppBu = calculator.CountPreflopOpenOppBu();
            double raiseFirstInBu = calculator.CountRaiseFirstInBu();
            if (openOppBu != 0)
            {
                stats.Metric30 = (float)Math.Round(raiseFirstInBu / openOppBu * 100, 1);
            }

            double openOppSb = calculator.CountPreflopOpenOppSb();
            double raiseFirstInSb = calculator.CountRaiseFirstInSb();
            if (openOppSb != 0)
            {
                stats.Metric31 = (float)Math.Round(raiseFirstInSb / openOppSb * 100, 1);
            }

            // Reads Metric30 and Metric27 as set above, so it must stay after the positional
            // block. With 45.0 and 15.0 the result is 3.0, rounded to two places. If Metric30 was
            // never assigned, it reads whatever value the object already holds.
            if (stats.Metric27 != 0)
            {
                stats.Metric32 = (float)Math.Round(stats.Metric30 / stats.Metric27, 2);
            }

            var callAmountOnRiver = calculator.SumCallAmountOnRiver();
            var wonAmountOnRiverCall = calculator.SumWonAmountOnRiverCall();
            // Money won on river calls divided by money spent on them, as a ratio to two places.
            // For example, 300 won on 200 called gives 1.5.
            if (callAmountOnRiver != 0)
            {
                stats.Metric33 = (float)Math.Round(wonAmountOnRiverCall / callAmountOnRiver, 2);
            }

            double threeBetDefenseCalls = calculator.CountThreeBetDefenseCalls();
            double threeBetDefenseOpp = calculator.CountThreeBetDefenseOpp();
            if (threeBetDefenseOpp != 0)
            {
                stats.Metric34 = (float)Math.Round(threeBetDefenseCalls / threeBetDefenseOpp * 100, 1);
            }

            double stealDefenseOppSb = calculator.CountStealDefenseOppSb();
            double stealDefenseOppBb = calculator.CountStealDefenseOppBb();
            double sbStealRaises = calculator.CountSbStealRaises();
            double bbStealRaises = calculator.CountBbStealRaises();
            double sbStealFolds = calculator.CountSbStealFolds();
            double bbStealFolds = calculator.CountBbStealFolds();
            // The small-blind raise and fold rates share one divisor, as do the big-blind pair.
            // That is why each opportunity count is guarded twice.
            if (stealDefenseOppSb != 0)
            {
                stats.Metric35 = (float)Math.Round((sbStealRaises / stealDefenseOppSb) * 100, 1);
            }

            if (stealDefenseOppBb != 0)
            {
                stats.Metric36 = (float)Math.Round((bbStealRaises / stealDefenseOppBb) * 100, 1);
            }

            if (stealDefenseOppSb != 0)
            {
                stats.Metric37 = (float)Math.Round((sbStealFolds / stealDefenseOppSb) * 100, 1);
            }

            if (stealDefenseOppBb != 0)
            {
                stats.Metric38 = (float)Math.Round((bbStealFolds / stealDefenseOppBb) * 100, 1);
            }

            // Check-raise rate on the flop. For example, 2 check-raises over 25 opportunities
            // gives 8.0.
            double checkRaiseFlopOpp = calculator.CountCheckRaiseFlopOpp();
            double checkRaiseFlop = calculator.CountCheckRaiseFlop();
            if (checkRaiseFlopOpp != 0)
            {
                stats.Metric39 = (float)Math.Round(checkRaiseFlop / checkRaiseFlopOpp * 100, 1);
            }

            return stats;
        }
        #region Players hold'em stats calculation (General)

        public int GetTotalHands()
        {
            return TotalHands;
        }

        public float SumNetAmountWon()
        {
            // Adds the net result of every hand and converts the total to float. Any precision
            // lost in the conversion is lost from Rate1.
            return Convert.ToSingle(PlayerHands.Sum(h => h.NetAmountWon));
        }

        public float AverageBigBlindsWon()
        {
            // Each hand's net result is converted to big blinds before summing, and the total is
            // scaled to a rate per 100 hands. For example, 2, -1 and 5 big blinds over 3 hands
            // gives 700 / 3, about 233.3. A zero big-blind size makes that hand's term infinite or
            // NaN.
            return (float)(PlayerHands.Sum(h => (float)h.NetAmountWon / (float)h.HandBigBlindSize) * 100d / GetTotalHands());
        }

        public int CountFacingThreeBet()
        {
            // Same pattern as every Count helper: filter on one boolean flag and count the
            // matching hands. The Select of HandID does not change the count, so records sharing
            // an id are each counted.
            return PlayerHands.Where(h => h.FacingThreeBet).Select(h => h.HandID).Count();
        }

        private int CountStealAttempts()
        {
            return PlayerHands.Where(h => h.StealAtt).Select(h => h.HandID).Count();
        }

        private int CountStealOpportunities()
        {
            return PlayerHands.Where(h => h.StealOpp).Select(h => h.HandID).Count();
        }

        private int CountStealDefenseOppSb()
        {
            return PlayerHands.Where(h => h.StealDefOppSB).Select(h => h.HandID).Count();
        }

        private int CountStealDefenseOppBb()
        {
            return PlayerHands.Where(h => h.StealDefOppBB).Select(h => h.HandID).Count();
        }

        private int CountSbStealRaises()
        {
            return PlayerHands.Where(h => h.SBStealRaise).Select(h => h.HandID).Count();
        }

        private int CountCheckRaiseFlop()
        {
            return PlayerHands.Where(h => h.CheckRaiseFlop).Select(h => h.HandID).Count();
        }

        private int CountCheckRaiseFlopOpp()
        {
            return PlayerHands.Where(h => h.CheckRaiseFlopOpp).Select(h => h.HandID).Count();
        }

        private int CountBbStealRaises()
        {
            return PlayerHands.Where(h => h.BBStealRaise).Select(h => h.HandID).Count();
        }

        private int CountSbStealFolds()
        {
            return PlayerHands.Where(h => h.SBStealFold).Select(h => h.HandID).Count();
        }

        private int CountBbStealFolds()
        {
            return PlayerHands.Where(h => h.BBStealFold).Select(h => h.HandID).Count();
        }

        private int CountColdCalls()
        {
            return PlayerHands.Where(h => h.DidColdCall).Select(h => h.HandID).Count();
        }

        private double SumCallAmountOnRiver()
        {
            // Sums the river call amounts across all hands. This is the divisor of Metric33 in
            // BuildStats.
            return PlayerHands.Sum(h => h.CallAmountOnRiver);
        }

        private double SumWonAmountOnRiverCall()
        {
            return PlayerHands.Sum(h => h.WonAmountOnRiverCall);
        }

        public int CountFourBets()
        {
            return PlayerHands.Where(h => h.DidFourBet).Select(h => h.HandID).Count();
        }

        public int CountFlopCbetDefenseOpp()
        {
            return PlayerHands.Where(h => h.FCBetDefOpp).Select(h => h.HandID).Count();
        }

        public int CountFlopCbetDefenseFolds()
        {
            return PlayerHands.Where(h => h.FCBetDefActionFold).Select(h => h.HandID).Count();
        }

        public int CountFlopRaiseDefenseFolds()
        {
            return PlayerHands.Where(h => h.FRaiseDefActionFold).Select(h => h.HandID).Count();
        }

        public int CountFlopRaiseDefenseOpp()
        {
            return PlayerHands.Where(h => h.FRaiseDefOpp).Select(h => h.HandID).Count();
        }

        public int CountSawFlop()
        {
            return PlayerHands.Where(h => h.SawFlop).Select(h => h.HandID).Count();
        }

        public int CountFlopCbetOpp()
        {
            return PlayerHands.Where(h => h.FCBetOpp).Select(h => h.HandID).Count();
        }

        public float FlopCbetOopRatio()
        {
            // Opportunities are counted first so that 0 returns 0 instead of dividing by zero. The
            // result is a fraction, such as 6 of 24 giving 0.25.
            var opportunities = PlayerHands.Where(h => h.FCBetOOPOpp).Select(h => h.HandID).Count();
            if (opportunities == 0)
            {
                return 0;
            }

            return PlayerHands.Where(h => h.DidFCBetOOP).Select(h => h.HandID).Count() / (float)opportunities;
        }

        public int CountTurnOverbets()
        {
            return PlayerHands.Where(h => h.DidTurnOverbet).Select(h => h.HandID).Count();
        }

        public int CountRiverOverbets()
        {
            return PlayerHands.Where(h => h.DidRiverOverbet).Select(h => h.HandID).Count();
        }

        public int CountFlopContinuationBets()
        {
            return PlayerHands.Where(h => h.FlopContinuationBetMade).Select(h => h.HandID).Count();
        }

        public int CountFlopContinuationBetSuccess()
        {
            return PlayerHands.Where(h => h.FlopContinuationBetSuccess).Select(h => h.HandID).Count();
        }

        public int CountTurnContinuationBets()
        {
            return PlayerHands.Where(h => h.TurnContinuationBetMade).Select(h => h.HandID).Count();
        }

        public int CountTurnCbetOpp()
        {
            return PlayerHands.Where(h => h.TCBetOPP).Select(h => h.HandID).Count();
        }

        public int CountSawTurn()
        {
            return PlayerHands.Where(h => h.SawTurn).Select(h => h.HandID).Count();
        }

        public int CountSawRiver()
        {
            return PlayerHands.Where(h => h.SawRiver).Select(h => h.HandID).Count();
        }

        public int CountFoldFlop()
        {
            return PlayerHands.Where(h => h.FoldFlop).Select(h => h.HandID).Count();
        }

        public int CountFoldTurn()
        {
            return PlayerHands.Where(h => h.FoldTurn).Select(h => h.HandID).Count();
        }

        public int CountPreflopOpenOppUtg()
        {
            return PlayerHands.Where(h => h.POpenOppUTG).Select(h => h.HandID).Count();
        }

        public int CountPreflopOpenOppBu()
        {
            return PlayerHands.Where(h => h.POpenOppBU).Select(h => h.HandID).Count();
        }

        public int CountPreflopOpenOppCo()
        {
            return PlayerHands.Where(h => h.POpenOppCO).Select(h => h.HandID).Count();
        }

        public int CountPreflopOpenOppHj()
        {
            return PlayerHands.Where(h => h.POpenOppHJ).Select(h => h.HandID).Count();
        }

        public int CountPreflopOpenOppSb()
        {
            return PlayerHands.Where(h => h.POpenOppSB).Select(h => h.HandID).Count();
        }

        public int CountRaiseFirstInUtg()
        {
            return PlayerHands.Where(h => h.PRaiseFirstInUTG).Select(h => h.HandID).Count();
        }

        public int CountRaiseFirstInSb()
        {
            return PlayerHands.Where(h => h.PRaiseFirstInSB).Select(h => h.HandID).Count();
        }

        public int CountRaiseFirstInHj()
        {
            return PlayerHands.Where(h => h.PRaiseFirstInHJ).Select(h => h.HandID).Count();
        }

        public int CountRaiseFirstInCo()
        {
            return PlayerHands.Where(h => h.PRaiseFirstInCO).Select(h => h.HandID).Count();
        }

        public int CountRaiseFirstInBu()
        {
            return PlayerHands.Where(h => h.PRaiseFirstInBU).Select(h => h.HandID).Count();
        }

        public int CountFoldRiver()
        {
            return PlayerHands.Where(h => h.FoldRiver).Select(h => h.HandID).Count();
        }

        public int CountBetFlop()
        {
            return PlayerHands.Where(h => h.BetFlop).Select(h => h.HandID).Count();
        }

        public int CountBetTurn()
        {
            return PlayerHands.Where(h => h.BetTurn).Select(h => h.HandID).Count();
        }

        public int CountBetRiver()
        {
            return PlayerHands.Where(h => h.BetRiver).Select(h => h.HandID).Count();
        }

        public int CountThreeBetDefenseCalls()
        {
            return PlayerHands.Where(h => h.ThreeBetDefActionCall).Select(h => h.HandID).Count();
        }

        public int CountThreeBetDefenseOpp()
        {
            return PlayerHands.Where(h => h.ThreeBetDefOpp).Select(h => h.HandID).Count();
        }

        public int SumCallFlop()
        {
            // Enumerable.Sum over int uses checked arithmetic, so a total beyond int range throws
            // OverflowException rather than wrapping.
            return PlayerHands.Sum(h => h.CallFlop);
        }

        public int SumCallTurn()
        {
            return PlayerHands.Sum(h => h.CallTurn);
        }

        public int SumCallRiver()
        {
            return PlayerHands.Sum(h => h.CallRiver);
        }

        public int SumRaiseFlop()
        {
            return PlayerHands.Sum(h => h.RaiseFlop);
        }

        public int SumRaiseTurn()
        {
            return PlayerHands.Sum(h => h.RaiseTurn);
        }

        public int SumRaiseRiver()
        {
            return PlayerHands.Sum(h => h.RaiseRiver);
        }

        public int CountSawFlopAndWon()
        {
            return PlayerHands.Where(h => h.SawFlopAndWon).Select(h => h.HandID).Count();
        }

        public int CountSawShowdown()
        {
            return PlayerHands.Where(h => h.SawShowdown).Select(h => h.HandID).Count();
        }

        public int CountSawShowdownAndWon()
        {
            return PlayerHands.Where(h => h.SawShowdownAndWon).Select(h => h.HandID).Count();
        }

        public int CountSqueezes()
        {
            return PlayerHands.Where(h => h.DidSqueeze).Select(h => h.HandID).Count();
        }

        public int CountSqueezeOpp()
        {
            return PlayerHands.Where(h => h.DidSqueezeOpp).Select(h => h.HandID).Count();
        }

        public float VpipPercent()
        {
            // Counts VPIP hands over the cached total. For example, 30 of 120 gives 25. An empty
            // calculator yields 0/0 and returns NaN.
            return (float)PlayerHands.Where(h => h.DidVPIP).Select(h => h.HandID).Count() / (float)GetTotalHands() * 100;
        }

        public float PfrPercent()
        {
            return (float)PlayerHands.Where(h => h.DidPFR).Select(h => h.HandID).Count() / (float)GetTotalHands() * 100;
        }

        public float ThreeBetPercent()
        {
            // Opportunities are checked before dividing, so 0 returns 0. For example, 6 three-bets
            // over 50 opportunities gives 12.
            var threeBetOpp = PlayerHands.Where(h => h.ThreeBetOpp).Select(h => h.HandID).Count();
            if (threeBetOpp == 0)
            {
                return 0;
            }

            return (float)PlayerHands.Where(h => h.DidThreeBet).Select(h => h.HandID).Count() /
                   (float)threeBetOpp * 100;
        }

        public float WonWhenSawFlopPercent()
        {
            // The result is a fraction, not multiplied by 100. For example, 12 wins over 40 flops
            // gives 0.3. With no flops seen the float division is 0/0, giving NaN.
            var sawFlop = PlayerHands.Where(h => h.SawFlop).Select(h => h.HandID).Count();
            var wonWhenSawFlop = PlayerHands.Where(h => h.SawFlop && h.WonHand).Select(h => h.HandID).Count();
            return (float)wonWhenSawFlop / (float)sawFlop;
        }

        public float AggressionFrequency()
        {
            var sawFlop = PlayerHands.Where(h => h.SawFlop).Select(h => h.HandID).Count();
            var sawTurn = PlayerHands.Where(h => h.SawTurn).Select(h => h.HandID).Count();
            var sawRiver = PlayerHands.Where(h => h.SawRiver).Select(h => h.HandID).Count();
            // Counts hands with at least one bet or raise on the street, not the number of those
            // actions. The Select(h => 1) does not affect the count.
            var flopAggression = PlayerHands.Where(h => h.FlopTotalBetsAndRaises > 0).Select(h => 1).Count();
            var turnAggression = PlayerHands.Where(h => h.TurnTotalBetsAndRaises > 0).Select(h => 1).Count();
            var riverAggression = PlayerHands.Where(h => h.RiverTotalBetsAndRaises > 0).Select(h => 1).Count();
            // Aggressive hands summed over all three streets, divided by street appearances. For
            // example, (20 + 10 + 6) / (40 + 25 + 15) = 0.45. Zero appearances gives NaN.
            return (float)(flopAggression + turnAggression + riverAggression) / (float)(sawFlop + sawTurn + sawRiver);
        }
        #endregion
    }
}
