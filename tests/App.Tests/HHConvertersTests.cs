/*
 * Feeds sample hand texts in several site formats to HandConverter.Convert and checks the header
 * fields and the detail lines of the result. Line flattens each detail line into a short text of
 * action, player, seat and stack, amount and cards, and AssertLines compares the whole sequence in
 * order. Variants of the samples cut a hand short, drop the dealt cards, add antes, or break one
 * line to check the error message. A further test checks that each site's ValidateHeader accepts
 * only its own sample, and that text no validator accepts is refused.
 */
using System;
using System.Globalization;
using System.Linq;
using HHConverters;
using HHConverters.Converters;
using HHConverters.XmlHands;
using Xunit;

namespace App.Tests
{
    public class HHConvertersTests
    {
        /// <summary>
        /// Cards are written suit first, as in "hA", and an empty seat is listed; the malformed
        /// theory breaks single lines of this text.
        /// </summary>
        const string Boss = @"Boss Media Mod Hand #55501 'SnG' 'Dublin - 6 SEAT $0.50/$1 - Hold'em [21:05:33 - 2008/03/15
Seat 1 is Alice is $50 in chips
Seat 2 is Bob is $40.50 in chips
Seat 3 is (empty)
Alice posts $0.50
Bob posts $1
Alice has the button
** Down cards **
Deal Alice [hA dK]
Alice raises $3
Bob calls $2
*** FLOP *** [c2 d7 hQ]
Bob checks.
Alice bets $4
Bob calls $4
*** TURN *** [c2 d7 hQ] [s9]
Bob checks.
Alice checks.
*** RIVER *** [c2 d7 hQ s9] [d3]
Bob bets $10
Alice calls $10
*** SHOWDOWN ***
Main $34 Side $0
Alice wins with $34 with combination shows [hA dK]";

        /// <summary>
        /// Cards are written suit first with 10 for ten, as in "H10"; the converter is expected to
        /// turn them into rank and suit such as "Th".
        /// </summary>
        const string IPoker = @"***** iPoker Hand History - Game #7001 Table #3 GAME #7001: $0.25/$0.50 2024-02-03 20:15:00
Table: Rome
Seat 1: Alice ($20 in chips) [is the button]
Seat 2: Bob ($15.50 in chips) []
Seat 3: Carol ($30 in chips) []
Bob: posts small blind [$0.25]
Carol: posts big blind [$0.50]
*** HOLE CARDS *** DEAL 2:
Dealer posts [ Alice ] [SA H10]
Alice: raises [$1.50]
Bob: folds
Carol: calls [$1]
*** FLOP *** [DEAL 3]: [C2 D7 HQ]
Carol: checks
Alice: bets [$2]
Carol: calls [$2]
*** TURN *** [DEAL 1]: [S9]
Carol: checks
Alice: checks
*** RIVER *** [DEAL 1]: [D3]
Carol: bets [$3]
Alice: calls [$3]
*** SUMMARY *** Total pot | Rake
Total pot | Rake $13.25 | $0.25
Alice: shows [SA H10]
Alice: wins [$13]";

        /// <summary>
        /// Cards come on the round-end lines of the previous street, and the time carries a +01:00
        /// offset.
        /// </summary>
        const string OnGame = @"ONGAME Stage #12345 Start of Game
Game started at: 2010/09/13 20:15:00 CET +01:00 on Monday
[OnGame] Paris (No Limit $0.25-$0.50) - Blinds
ONGAME
Seat button is: 1
Game is Texas Hold'em with 3 Seats - Seat 1 of 6 Seats:
Seat: 1 (1) Alice . $20
Seat: 2 (2) Bob . $15.50
Seat: 3 (3) Carol . $30
Bob: posts small blind - $0.25.
Carol: posts big blind - $0.50.
Card Distribution Started
Card Distribution Finished
Dealt to Alice is Card Ah Kd
Alice raises $1.50
Bob folds
Carol calls $1
Pre_flop_betting_round_end: Qd 7c 2s
Carol checks
Alice bets $2
Carol calls $2
Flop_betting_round_end: 9h
Carol checks
Alice checks
Turn_betting_round_end: 3d
Carol bets $3
Alice calls $3

River_betting_round_end:
Total pot - $13.25: won - Alice; Dealer rake - $0.25
Alice: showed [Ah Kd] and won- $13
Seat 1: Name: Alice Win: $13 Hand: Ah Kd
Seat 3: Name: Carol Win: $0
[Reproduce History Actions] OGS-End Game #12345";

        /// <summary>
        /// Cards are comma-separated inside brackets, and the seat numbers skip 3.
        /// </summary>
        const string Poker888 = @"***** 888poker Hand History for Game 123456789 *****
$0.05/$0.10 Blinds No Limit Holdem - *** 15 01 2024 12:34:56
Table Athens 6 Max (Real Money)
Seat 1 is the button
Total number of players : 3
Seat 1: Alice ( $10.00 )
Seat 2: Bob ( $12.50 )
Seat 4: Carol ( $8 )
Bob posts small blind [$0.05]
Carol posts big blind [$0.10]
** Dealing down cards **
Dealt to Alice [ Ah, Kd ]
Alice raises [$0.30]
Bob folds
Carol calls [$0.20]
** Dealing flop ** [ 2c, 7d, Qh ]
Carol checks
Alice bets [$0.40]
Carol calls [$0.40]
** Dealing turn ** [ 9s ]
Carol checks
Alice checks
** Dealing river ** [ 3d ]
Carol checks
Alice checks
** Summary **
Alice shows [ Ah, Kd ]
Carol mucks [ Js, Jc ]
Alice collected [ $1.45 ]";

        /// <summary>
        /// A player name holds a space, raises state the total they reach, and an unused bet is
        /// returned.
        /// </summary>
        const string PokerStarsCash = @"PokerStars Hand #222333444555:  Hold'em No Limit ($0.05/$0.10 USD) - 2024/01/15 12:34:56 ET
Table 'Alpha III' 6-max Seat #3 is the button
Seat 1: Alice ($10 in chips)
Seat 2: Bob Smith ($12.50 in chips)
Seat 3: Carol ($8.40 in chips)
Alice: posts small blind $0.05
Bob Smith: posts big blind $0.10
*** HOLE CARDS ***
Dealt to Alice [Ah Kd]
Carol: raises $0.20 to $0.30
Alice: raises $0.60 to $0.90
Bob Smith: folds
Carol: calls $0.60
*** FLOP *** [2c 3d 4h]
Alice: bets $1
Carol: calls $1
*** TURN *** [2c 3d 4h] [5s]
Alice: bets $2
Carol: folds
Uncalled bet ($2) returned to Alice
Alice collected $3.72 from pot
Alice: doesn't show hand
*** SUMMARY ***
Total pot $3.90 | Rake $0.18
Board [2c 3d 4h 5s]
Seat 1: Alice (small blind) collected ($3.72)";

        /// <summary>
        /// Amounts carry no currency, and the summary lists the cards of the player who mucked.
        /// </summary>
        const string PokerStarsTournament = @"PokerStars Hand #111222333444: Tournament #987654321, $1.00+$0.10 USD Hold'em No Limit - Level I (10/20) - 2024/07/04 21:00:00 CET [2024/07/04 15:00:00 ET]
Table '987654321 1' 9-max Seat #1 is the button
Seat 1: Alice (1500 in chips)
Seat 4: Dave (1500 in chips)
Alice: posts small blind 10
Dave: posts big blind 20
*** HOLE CARDS ***
Dealt to Dave [Qs Qh]
Alice: raises 40 to 60
Dave: calls 40
*** FLOP *** [Qd 7c 2s]
Dave: checks
Alice: bets 1440 and is all-in
Dave: calls 1440
*** TURN *** [Qd 7c 2s] [9h]
*** RIVER *** [Qd 7c 2s 9h] [Ad]
*** SHOW DOWN ***
Dave: shows [Qs Qh] (three of a kind, Queens)
Alice: mucks hand
Dave collected 3000 from pot
*** SUMMARY ***
Total pot 3000 | Rake 0
Board [Qd 7c 2s 9h Ad]
Seat 1: Alice (button) (small blind) mucked [Ac Kc]
Seat 4: Dave (big blind) showed [Qs Qh] and won (3000) with three of a kind, Queens";

        /// <summary>
        /// A detail line as "Action Player [seat stack] [amount] [cards]".
        /// </summary>
        static string Line(DetailLine d)
        {
            // Parts that are null or empty are dropped, so a line with nothing but an action, such
            // as "DealingDownCards", stays one word.
            return string.Join(" ", new[]
            {
                d.Action.ToString(), d.PlayerName,
                d.Action == PokerAction.Seat ? d.SeatNumber + " " + d.StackSize.ToString(CultureInfo.InvariantCulture) : null,
                d.Amount != 0 ? d.Amount.ToString(CultureInfo.InvariantCulture) : null,
                d.Cards
            }.Where(s => !string.IsNullOrEmpty(s)));
        }

        static void AssertLines(XmlHand hand, params string[] expected)
        {
            // Compares the whole sequence, so a line that is missing, added or out of order fails.
            Assert.Equal(expected, hand.DetailLines.Select(Line).ToArray());
        }

        [Fact]
        public void BossHandConverts()
        {
            // The site name comes out as a fixed name, not the "Boss Media Mod" words of the
            // header.
            XmlHand hand = HandConverter.Convert(Boss);

            Assert.Equal("Boss Media Poker", hand.SiteName);
            Assert.Equal("55501", hand.GameNumber);
            Assert.Equal("Dublin", hand.TableName);
            Assert.Equal(new DateTime(2008, 3, 15, 21, 5, 33), hand.HandDate);
            Assert.Equal(0.5, hand.SmallBlindAmount);
            Assert.Equal(1, hand.BigBlindAmount);
            // The button is read from the "has the button" line, which names the player in seat 1.
            Assert.Equal(1, hand.ButtonSeat);
            Assert.Equal(6, hand.MaxSeats);
            // The empty seat 3 yields no line, and the cards keep their suit-first form with no
            // separator.
            AssertLines(hand,
                "Seat Alice 1 50", "Seat Bob 2 40.5", "PostedSB Alice 0.5", "PostedBB Bob 1",
                "DealingDownCards", "HeroCards Alice hAdK", "Raises Alice 3", "Calls Bob 2",
                "DealingFlop c2d7hQ", "Checks Bob", "Bets Alice 4", "Calls Bob 4",
                "DealingTurn s9", "Checks Bob", "Checks Alice",
                "DealingRiver d3", "Bets Bob 10", "Calls Alice 10",
                "Shows Alice hAdK", "Wins Alice 34");

            // A hand that ends before the showdown ends at the end of the text or at a blank line.
            XmlHand river = HandConverter.Convert(Boss.Substring(0, Boss.IndexOf("Alice calls $10")) + "Alice folds");
            // Skipping the first 15 lines, the two seats through the turn's two checks, leaves
            // only the river, which ends where the text ends.
            Assert.Equal(new[] { "DealingRiver d3", "Bets Bob 10", "Folds Alice" }, river.DetailLines.Select(Line).Skip(15));
            XmlHand preflop = HandConverter.Convert(Boss.Substring(0, Boss.IndexOf("Bob calls $2")) + "Bob folds" + Environment.NewLine + Environment.NewLine);
            // Here the text stops at a blank line, and skipping the six seat, blind and card lines
            // leaves the raise and the fold.
            Assert.Equal(new[] { "Raises Alice 3", "Folds Bob" }, preflop.DetailLines.Select(Line).Skip(6));
        }

        [Fact]
        public void IPokerHandConverts()
        {
            XmlHand hand = HandConverter.Convert(IPoker);

            Assert.Equal(SiteNames.IPoker, hand.SiteName);
            Assert.Equal("7001", hand.GameNumber);
            Assert.Equal("Rome", hand.TableName);
            Assert.Equal(new DateTime(2024, 2, 3, 20, 15, 0), hand.HandDate);
            Assert.Equal(0.25, hand.SmallBlindAmount);
            Assert.Equal(0.5, hand.BigBlindAmount);
            Assert.Equal(1, hand.ButtonSeat);
            AssertLines(hand,
                "Seat Alice 1 20", "Seat Bob 2 15.5", "Seat Carol 3 30", "PostedSB Bob 0.25", "PostedBB Carol 0.5",
                "DealingDownCards", "HeroCards Alice AsTh", "Raises Alice 1.5", "Folds Bob", "Calls Carol 1",
                "DealingFlop 2c7dQh", "Checks Carol", "Bets Alice 2", "Calls Carol 2",
                "DealingTurn 9s", "Checks Carol", "Checks Alice",
                "DealingRiver 3d", "Bets Carol 3", "Calls Alice 3",
                "Shows Alice AsTh", "Wins Alice 13");
        }

        [Fact]
        public void OnGameHandConverts()
        {
            XmlHand hand = HandConverter.Convert(OnGame);

            Assert.Equal(SiteNames.OnGame, hand.SiteName);
            Assert.Equal("12345", hand.GameNumber);
            Assert.Equal("Paris", hand.TableName);
            Assert.True(hand.RealMoney);
            // The 20:15 time with a +01:00 offset is expected as 19:15, with the offset taken off.
            Assert.Equal(new DateTime(2010, 9, 13, 19, 15, 0), hand.HandDate);
            Assert.Equal(0.25, hand.SmallBlindAmount);
            Assert.Equal(0.5, hand.BigBlindAmount);
            Assert.Equal(1, hand.ButtonSeat);
            Assert.Equal(6, hand.MaxSeats);
            AssertLines(hand,
                "Seat Alice 1 20", "Seat Bob 2 15.5", "Seat Carol 3 30", "PostedSB Bob 0.25", "PostedBB Carol 0.5",
                "DealingDownCards", "HeroCards Alice AhKd", "Raises Alice 1.5", "Folds Bob", "Calls Carol 1",
                "DealingFlop Qd7c2s", "Checks Carol", "Bets Alice 2", "Calls Carol 2",
                "DealingTurn 9h", "Checks Carol", "Checks Alice",
                "DealingRiver 3d", "Bets Carol 3", "Calls Alice 3",
                "Shows Alice AhKd", "Wins Alice 13");
        }

        [Fact]
        public void Poker888HandConverts()
        {
            XmlHand hand = HandConverter.Convert(Poker888);

            // The site name is given as text here, while iPoker and OnGame use the SiteNames
            // constants.
            Assert.Equal("888poker", hand.SiteName);
            Assert.Equal("123456789", hand.GameNumber);
            Assert.Equal("Athens", hand.TableName);
            Assert.True(hand.RealMoney);
            Assert.Equal(new DateTime(2024, 1, 15, 12, 34, 56), hand.HandDate);
            Assert.Equal(0.05, hand.SmallBlindAmount);
            Assert.Equal(0.1, hand.BigBlindAmount);
            Assert.Equal(1, hand.ButtonSeat);
            Assert.Equal(6, hand.MaxSeats);
            AssertLines(hand,
                "Seat Alice 1 10", "Seat Bob 2 12.5", "Seat Carol 4 8", "PostedSB Bob 0.05", "PostedBB Carol 0.1",
                "DealingDownCards", "HeroCards Alice AhKd", "Raises Alice 0.3", "Folds Bob", "Calls Carol 0.2",
                "DealingFlop 2c7dQh", "Checks Carol", "Bets Alice 0.4", "Calls Carol 0.4",
                "DealingTurn 9s", "Checks Carol", "Checks Alice",
                "DealingRiver 3d", "Checks Carol", "Checks Alice",
                "Shows Alice AhKd", "Mucks Carol", "Wins Alice 1.45");
        }

        [Fact]
        public void PokerStarsCashHandConverts()
        {
            XmlHand hand = HandConverter.Convert(PokerStarsCash);

            Assert.Equal("PokerStars", hand.SiteName);
            Assert.Equal("222333444555", hand.GameNumber);
            Assert.Equal(PokerGames.Ring, hand.PokerGame);
            Assert.Equal(PokerGameTypes.NLHoldem, hand.PokerGameType);
            Assert.Equal("Alpha III", hand.TableName);
            // The 12:34:56 ET time in the header is expected five hours later, as 17:34:56.
            Assert.Equal(new DateTime(2024, 1, 15, 17, 34, 56), hand.HandDate);
            Assert.Equal(0.05, hand.SmallBlindAmount);
            Assert.Equal(0.1, hand.BigBlindAmount);
            Assert.Equal(3, hand.ButtonSeat);
            Assert.Equal(6, hand.MaxSeats);
            AssertLines(hand,
                "Seat Alice 1 10", "Seat Bob Smith 2 12.5", "Seat Carol 3 8.4",
                "DealingDownCards", "HeroCards Alice Ah, Kd",
                "PostedSB Alice 0.05", "PostedBB Bob Smith 0.1", "Raises Carol 0.3", "Raises Alice 0.85",
                "Folds Bob Smith", "Calls Carol 0.6",
                "DealingFlop 2c, 3d, 4h", "Bets Alice 1", "Calls Carol 1",
                "DealingTurn 2c, 3d, 4h, 5s", "Bets Alice 2", "Folds Carol", "Returned Alice 2",
                "Wins Alice 3.72");
            // The dump puts each header field on its own line.
            Assert.Contains(Environment.NewLine + "TableName        = Alpha III" + Environment.NewLine, hand.ToString());

            // A table watched without a seat has no hero cards.
            XmlHand observed = HandConverter.Convert(PokerStarsCash.Replace("Dealt to Alice [Ah Kd]" + Environment.NewLine, ""));
            // After the three seat lines, DealingDownCards is followed straight by the small
            // blind, with no HeroCards line.
            Assert.Equal(new[] { "DealingDownCards", "PostedSB Alice 0.05" }, observed.DetailLines.Select(Line).Skip(3).Take(2));
        }

        [Fact]
        public void PokerStarsTournamentHandConvertsWithShownAndMuckedCards()
        {
            XmlHand hand = HandConverter.Convert(PokerStarsTournament);

            Assert.Equal(PokerGames.Tournament, hand.PokerGame);
            Assert.Equal(10, hand.SmallBlindAmount);
            // Both the CET time and the ET time in the header are expected as 19:00.
            Assert.Equal(new DateTime(2024, 7, 4, 19, 0, 0), hand.HandDate);
            Assert.Equal(9, hand.MaxSeats);
            AssertLines(hand,
                "Seat Alice 1 1500", "Seat Dave 4 1500",
                "DealingDownCards", "HeroCards Dave Qs, Qh",
                "PostedSB Alice 10", "PostedBB Dave 20", "Raises Alice 50", "Calls Dave 40",
                "DealingFlop Qd, 7c, 2s", "Checks Dave", "Bets Alice 1440", "Calls Dave 1440",
                "DealingTurn Qd, 7c, 2s, 9h", "DealingRiver Qd, 7c, 2s, 9h, Ad",
                "Shows Dave Qs, Qh", "Mucks Alice Ac, Kc", "Wins Dave 3000");

            // Antes are posted like blinds.
            XmlHand antes = HandConverter.Convert(PokerStarsTournament.Replace("Alice: posts small blind 10", "Alice: posts the ante 5" + Environment.NewLine + "Dave: posts the ante 5" + Environment.NewLine + "Alice: posts small blind 10"));
            // The ante amount lands in the header as well.
            Assert.Equal(5, antes.Ante);
            // Skipping two seat lines, DealingDownCards and HeroCards leaves the antes, posted as
            // PostedBlind before the small blind.
            Assert.Equal(new[] { "PostedBlind Alice 5", "PostedBlind Dave 5", "PostedSB Alice 10" }, antes.DetailLines.Select(Line).Skip(4).Take(3));
        }

        [Fact]
        public void EachValidateHeaderAcceptsOnlyItsOwnSite()
        {
            var validators = new Func<string, bool>[]
            {
                BossConverter.ValidateHeader, IPokerConverter.ValidateHeader, OnGameConverter.ValidateHeader,
                Poker888Converter.ValidateHeader, PokerStarsConverter.ValidateHeader
            };
            var hands = new[] { Boss, IPoker, OnGame, Poker888, PokerStarsCash };

            // Validator v belongs with sample v, so only the diagonal v == h may pass; the
            // tournament sample is left out.
            for (int v = 0; v < validators.Length; v++)
            {
                for (int h = 0; h < hands.Length; h++)
                    Assert.Equal(v == h, validators[v](hands[h]));
                // Empty text passes no validator.
                Assert.False(validators[v](string.Empty));
            }
            // The Microgaming header is a hidden string: no plain hand text passes it.
            Assert.All(hands, hh => Assert.False(MicrogamingConverter.ValidateHeader(hh)));
            // Text no validator accepts is refused with NotSupportedException, not converted.
            Assert.Throws<NotSupportedException>(() => HandConverter.Convert("Hand #1 from nowhere"));
        }

        [Theory]
        // A card that is not suit then rank.
        [InlineData("Deal Alice [hA dK]", "Deal Alice [Ah dK]", "Can't recognize cards")]
        // An amount in another currency than the blinds'.
        [InlineData("Alice bets $4", "Alice bets €4", "Can't recognize currency is different")]
        // An action word the format has not.
        [InlineData("Bob calls $4", "Bob limps $4", "Can't recognize action")]
        public void MalformedHandFailsWithItsReason(string line, string malformed, string reason)
        {
            // ThrowsAny takes any exception type, so only the message is checked, and it must
            // match word for word.
            var ex = Assert.ThrowsAny<Exception>(() => HandConverter.Convert(Boss.Replace(line, malformed)));
            Assert.Equal(reason, ex.Message);
        }
    }
}
