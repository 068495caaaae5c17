using System;
using System.Collections;
using System.Collections.Generic;
using HandEvaluationResults;
using ActionModels;
using App.Localization;
using Calculator;
using Game;
using HandEvaluation;
using ItemClassification;
using PlayerModels;
using PokerOddsCalculation;
using Ranges;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// The odds/advice engine through its own code below the caller-key check (which the
    /// hidden-string placeholders never pass): parsing a hand text, the preflop pass, the
    /// postflop pass on a flop, the hand evaluator, and the key check's refusal.
    /// </summary>
    public class OddsEngineTests
    {
        // Ann (button) raises, Bob (small blind) folds, Cid (big blind) calls; Cid bets the flop
        // and Ann calls; Ann bets the turn and Cid folds.
        private const string Hand =
@"PokerStars Hand #1001: Hold'em No Limit ($0.25/$0.50 USD) - 2020/01/01 12:00:00 ET
Table 'Alpha' 6-max Seat #1 is the button
Seat 1: Ann ($50.00 in chips)
Seat 2: Bob ($40.00 in chips)
Seat 3: Cid ($60.00 in chips)
Bob: posts small blind $0.25
Cid: posts big blind $0.50
*** HOLE CARDS ***
Dealt to Ann [Ah Kh]
Ann: raises $1 to $1.50
Bob: folds
Cid: calls $1
*** FLOP *** [Qh Jh Th]
Cid: bets $2
Ann: calls $2
*** TURN *** [Qh Jh Th] [9s]
Cid: checks
Ann: bets $5
Cid: folds
Uncalled bet ($5) returned to Ann
Ann collected $7.75 from pot
Seat:Ann;3Bet:5;VPIP:22;PFR:18;FCbet:40;Seat:Cid;3Bet:3;VPIP:35;PFR:10;FCbet:55;
*** SUMMARY ***
Total pot $7.75 | Rake $0
Board [Qh Jh Th 9s]
Seat 1: Ann (button) collected ($7.75)
";

        private static HandContext Parse()
        {
            HandContext context = new HandContext { HandText = Hand };
            context.Parse();
            return context;
        }

        [Fact]
        public void HandTextParsesIntoPlayersActionsAndBoard()
        {
            HandContext context = Parse();

            Assert.Equal("Ann", context.HeroName);
            Assert.Equal(50, context.BigBlind);
            PlayerState ann = (PlayerState)context.Players["Ann"];
            Assert.Equal("AhKh", ann.HoleCards);
            Assert.Equal(5000, ann.Stack);
            // Preflop order: the button acts first three-handed, the big blind last.
            Assert.Equal(0, ann.Position);
            Assert.Equal(1, ((PlayerState)context.Players["Bob"]).Position);
            Assert.Equal(2, ((PlayerState)context.Players["Cid"]).Position);
            Assert.Equal(new[] { "", "QhJhTh", "9s", "" }, context.BoardCards);
            Assert.Equal(new[] { 3, 2, 3, 0 }, Array.ConvertAll(context.StreetActions, list => list.Count));
            Assert.Same(context.StreetActions[0], context.Actions);
            Assert.Equal(22, ((PokerHandStatistics.HandStatistics)context.PlayerDatabase["Ann"]).Vpip);

            // The raise puts in 150 with the blinds' bets before it; the call owes 100 more.
            ActionRecord raise = context.Actions[0];
            Assert.Equal(150, raise.Amount);
            Assert.Equal(25, raise.Bets["Bob"]);
            Assert.Equal("Cid", raise.LastRaiser);
            ActionRecord call = context.Actions[2];
            Assert.Equal(100, call.Amount);
            Assert.Equal(100, call.PendingCall);
            Assert.False((bool)call.ActivePlayers["Bob"]);
            Assert.Equal("Ann", call.LastRaiser);

            // On the flop the preflop chips are earlier contributions and Ann has the initiative.
            ActionRecord flopCall = context.StreetActions[1][1];
            Assert.Equal(150, flopCall.Contributions["Cid"]);
            Assert.Equal(25, flopCall.Contributions["Bob"]);
            Assert.Equal(200, flopCall.Bets["Cid"]);
            Assert.Equal(200, flopCall.PendingCall);
            Assert.Equal("Ann", flopCall.Initiator);
        }

        [Fact]
        public void PreflopPassRecordsTheHerosRaiseWithItsEquityAgainstTheRanges()
        {
            HandContext context = Parse();
            HandAdvisor advisor = new HandAdvisor();

            Hashtable shares = advisor.ComputeEquities(context);

            Assert.Equal(3, shares.Count);
            ItemRecord record = Assert.Single(context.Results);
            // A pot-sized raise: the 75 of blinds plus two big blinds.
            Assert.Equal(175, record.Amount);
            Assert.Equal(1.75, record.Depth, 3);
            Assert.Equal("raises", record.Code);
            // Nobody has narrowed his range yet: ace-king suited against any hand wins about two
            // times in three, and against two hands about half the time.
            Assert.InRange(record.Weight, 63, 70);
            Assert.InRange(record.Rating, 45, 55);
        }

        [Fact]
        public void FlopPassGivesTheHerosEquityAndPotOdds()
        {
            HandContext context = Parse();
            HandAdvisor advisor = new HandAdvisor();
            Hashtable ranges = new Hashtable();
            foreach (DictionaryEntry share in advisor.ComputeEquities(context))
            {
                ranges[share.Key] = new EquityRecord { RangeFraction = (float)Convert.ToDouble(share.Value) };
            }

            Hashtable refined = advisor.RefineEquities(context, 1, ranges);

            Assert.Same(ranges, refined);
            ItemRecord record = context.Results[context.Results.Count - 1];
            Assert.Equal(2, context.Results.Count);
            // Ann flopped a royal flush: she wins every deal against the target's range.
            Assert.Equal("Cid", advisor.Title);
            Assert.Equal(100, record.Weight, 3);
            // Calling 200 (less a tenth for the raise it may face) into a pot of 525 with the
            // raiser's posted blind counted at 0.8: 1 - (200 - 20 + 40) / (525 - 20), taken down
            // by a quarter on this one-suit, connected flop.
            Assert.Equal((1 - 220f / 505f) * 0.75f, record.Ratio, 3);
            // The ranges carry the street's equities on: Cid holds what Ann does not.
            Assert.Equal(record.Rating / 100, ((EquityRecord)refined["Ann"]).Equity, 3);
            Assert.Equal(1 - ((EquityRecord)refined["Ann"]).Equity, ((EquityRecord)refined["Cid"]).Equity, 3);
        }

        [Fact]
        public void PostflopPassSkipsAStreetThatWasNotDealt()
        {
            HandContext context = Parse();
            HandAdvisor advisor = new HandAdvisor();
            advisor.ComputeEquities(context);
            Hashtable ranges = new Hashtable();

            Assert.Same(ranges, advisor.RefineEquities(context, 3, ranges));
            Assert.Single(context.Results);
        }

        [Theory]
        [InlineData("Qh", "Jh", "Th", "2c", "3d", "Ah", "Kh", postflophand.kStraightFlush, 1)]
        [InlineData("Ks", "Kd", "7c", "2h", "9s", "Kh", "7d", postflophand.kFullHouse, 1)]
        [InlineData("Ks", "Kd", "7c", "7h", "9s", "2c", "3d", postflophand.k2Pair, 0)]
        [InlineData("Kd", "7c", "2h", "5s", "9s", "Ah", "Kh", postflophand.kPair, 1)]
        [InlineData("Kd", "7c", "2h", "5s", "9s", "Ah", "7h", postflophand.kPair, 2)]
        [InlineData("9d", "8c", "2h", "Js", "3s", "Th", "Qc", postflophand.kStraight, 1)]
        [InlineData("9d", "8c", "2h", "Js", "3s", "Ah", "Qc", postflophand.kNoPair, 0)]
        internal void EvaluatorRanksSevenCardHands(string b1, string b2, string b3, string b4, string b5, string h1, string h2, postflophand rank, int strength)
        {
            HandEvaluationResult result = HandEvaluator.Evaluate(b1, b2, b3, b4, b5, h1, h2);

            Assert.Equal(rank, result.Rank);
            Assert.Equal(strength, result.RankStrength);
        }

        [Fact]
        public void EvaluatorOrdersHandsAndFindsDraws()
        {
            // The royal flush scores highest; quads beat a full house on the same board.
            Assert.Equal(7462, HandEvaluator.Evaluate("Qh", "Jh", "Th", "2c", "3d", "Ah", "Kh").HandStrengthScore);
            Assert.True(HandEvaluator.Evaluate("Ks", "Kd", "7c", "2h", "9s", "Kh", "Kc").HandStrengthScore
                        > HandEvaluator.Evaluate("Ks", "Kd", "7c", "2h", "9s", "Kh", "7d").HandStrengthScore);
            // 7-5-4-3-2 in two suits is the weakest five-card hand.
            Assert.Equal(1, HandEvaluator.Evaluate("7h", "5d", "4c", null, null, "3s", "2s").HandStrengthScore);

            HandEvaluationResult flushDraw = HandEvaluator.Evaluate("Kh", "7h", "2c", null, null, "Ah", "5h");
            Assert.True(flushDraw.HasFlushDraw);
            Assert.False(flushDraw.HasStraightDraw);
            Assert.Equal(1, flushDraw.OverCards);
            HandEvaluationResult openEnded = HandEvaluator.Evaluate("9c", "8d", "2h", null, null, "Ts", "Js");
            Assert.True(openEnded.HasStraightDraw);
            Assert.Equal(2, openEnded.OuterCards);
            // On the river nothing is left to draw to.
            Assert.False(HandEvaluator.Evaluate("Kh", "7h", "2c", "3d", "4s", "Ah", "5h").HasFlushDraw);
        }

        [Fact]
        public void CallerKeyCheckRefusesTheEngine()
        {
            Assert.Throws<Exception>(() => OddsCalculator.GetHandSummary(Hand, "any key"));
            Assert.Throws<Exception>(() => OddsCalculator.HasWinningDraw("Ah", "Kh", "Qh", "Jh", "Th", "2c", "3d", true, "any key"));
            // The equity entry first wants its marker in the hand text.
            Assert.Throws<Exception>(() => OddsCalculator.CalculateEquity(Hand, "any key", out List<string> report, out string details));
        }
    }
}
