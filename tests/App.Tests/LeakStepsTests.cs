/*
 * Checks steps 2 to 5 of the leak analysis by calling their statics and private members directly:
 * hole-card grouping and sorting for the stake report, the result bar's figures and painting, the
 * scenario filter and band advice, the gauge score, step navigation, report-card rows and grading.
 * Hands built by Hand go through WithHands, which puts them in PTData's shared filtered selection
 * for one call and clears it afterwards. Code that opens modal dialogs runs inside
 * ModalFormsClosedDuring, whose UI timer closes them so the call can return. Private controls and
 * fields are reached through Field and reflection, and ShowBB100 is put back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Lookup;
using StatPreviewForms;
using GradedStats;
using HandHistoryAnalysis;
using HandResultBar;
using HandStatsViews;
using LeakBuster.BL;
using LeakBuster.BL.Enums;
using LeakBuster.BL.Env;
using Xunit;

namespace App.Tests
{
    // The leak-analysis steps read the one hand store (PTData) and the step header's statics, and
    // draw charts (libgdiplus may not measure text on two threads at once): these tests run alone.
    [CollectionDefinition("Leak steps", DisableParallelization = true)]
    public class LeakStepsCollection
    {
    }

    /// <summary>
    /// The rules of steps 2 to 5 of the leak analysis: hole-card groups per position, the result
    /// bars, the step-5 scenario filter.
    /// </summary>
    [Collection("Leak steps")]
    public class LeakStepsTests
    {
        /// <summary>
        /// Hand dates every hand inside this range, so the date range passed to the calls below
        /// drops none of them.
        /// </summary>
        static readonly DateTime From = new DateTime(2020, 1, 1);
        static readonly DateTime To = new DateTime(2020, 12, 31);

        // A 6-max NL cash hand in the date range; seat 0 is the button, 1 the cutoff.
        static HM2PlayerHand Hand(string number, string cards, decimal net, int seat = 0, bool vpip = true)
        {
            // The big blind is 2, so a hand's net in big blinds is half its NetAmountWon: -8 gives
            // -4, as the single-hand check expects. The bb/100 figures below rest on this.
            return new HM2PlayerHand
            {
                GameNumber = number,
                NumberOfPlayers = 6,
                HandTimestamp = new DateTime(2020, 6, 1),
                PositionAsInt = seat,
                HandPokerGame = GameType.HoldemNL,
                LimitID = 1,
                GameTypeDescription = "NL1",
                GameInfo = new GameInfo(),
                HoleCardString = cards,
                NetAmountWon = net,
                HandBigBlindSize = 2m,
                DidVPIP = vpip,
            };
        }

        /// <summary>
        /// CurrentDB is replaced with a fresh PT3 entry on each call and is not restored. Only the
        /// selection is cleared, in finally, so a failing run cannot leave its hands for the next
        /// test.
        /// </summary>
        static T WithHands<T>(IHM2PlayerHand[] hands, Func<T> run)
        {
            LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3);
            LeakBusterModule.PTData.FilteredSelectedHands = hands;
            try
            {
                return run();
            }
            finally
            {
                LeakBusterModule.PTData.FilteredSelectedHands = null;
            }
        }

        [Fact]
        public void StakeReport_GroupsAPositionsHandsByHoleCardsWorstFirst()
        {
            // Only button hands that put money in count: T9s (no VPIP) and the cutoff's AKo are
            // left out, so AKo holds two hands at -12.
            var hands = new IHM2PlayerHand[]
            {
                Hand("1", "AKo", -4m),
                Hand("2", "AKo", -8m),
                Hand("3", "QQ", 6m),
                Hand("4", "72o", -2m),
                Hand("5", "T9s", -10m, vpip: false),
                Hand("6", "AKo", -20m, seat: 1),
            };

            // Worst first: AKo at -300, 72o at -100, then QQ at 6 / 2 = 3 big blinds on one hand,
            // +300 bb/100.
            List<PlayerHandStats> groups = WithHands(hands, () => PlayerHandStats.GetTopPlayersByBb100(null, "1 Table NLHE", false, 0, true, false, From, To, "any", PositionType.Button));

            Assert.Equal(new[] { "AKo", "72o", "QQ" }, groups.Select(g => g.holeCards).ToArray());
            Assert.Equal(new[] { 2, 1, 1 }, groups.Select(g => g.handCount).ToArray());
            Assert.Equal(-12f, groups[0].NetAmountWon);
            // -6 big blinds over 2 hands: -300 bb/100.
            Assert.Equal(-300f, groups[0].bb100);
            // 72o: -2 / 2 = -1 big blind on one hand.
            Assert.Equal(-100f, groups[1].bb100);
            // Weighted by hands: (-600 - 100 + 300) / 4.
            Assert.Equal(-100.0, PlayerHandStats.ComputeAverageBb100(groups), 6);

            // The hands of one hole-card group at one position come back worst first, hand 2 (-8)
            // before hand 1 (-4); the cutoff's AKo is not among them.
            List<PlayerHandStats> single = WithHands(hands, () => PlayerHandStats.GetHandsByPosition(null, "1 Table NLHE", false, true, false, 0, From, To, "any", PositionType.Button, "AKo"));
            Assert.Equal(new[] { "2", "1" }, single.Select(h => h.PokerHand_ID).ToArray());
            // -8 net over a big blind of 2.
            Assert.Equal(-4.0, single[0].bigBlindsWon);
        }

        [Fact]
        public void StakeReport_SortsGroupsByBb100OrByMoney()
        {
            // -100 bb/100 but -50 in money, against -200 bb/100 but -10 in money.
            var few = new PlayerHandStats { holeCards = "AA", handCount = 1, bb100Total = -1, NetAmountWon = -50 };
            var many = new PlayerHandStats { holeCards = "KK", handCount = 10, bb100Total = -20, NetAmountWon = -10 };
            // ShowBB100 is a static on the header, shared with every step, so it is saved here and
            // restored in finally.
            bool shown = LeakBuster2._5.UCHeader.ShowBB100;
            try
            {
                LeakBuster2._5.UCHeader.ShowBB100 = true;
                // The two calls pass the groups in opposite orders, so each result shows a sort
                // and not the input order: by bb/100 KK comes first, by money AA does.
                Assert.Equal(new[] { "KK", "AA" }, PlayerHandStats.SortByBb100(new List<PlayerHandStats> { few, many }).Select(g => g.holeCards).ToArray());
                LeakBuster2._5.UCHeader.ShowBB100 = false;
                Assert.Equal(new[] { "AA", "KK" }, PlayerHandStats.SortByBb100(new List<PlayerHandStats> { many, few }).Select(g => g.holeCards).ToArray());
            }
            finally
            {
                LeakBuster2._5.UCHeader.ShowBB100 = shown;
            }
        }

        [Fact]
        public void ResultBar_FiguresCoverTheLeadingLosingGroups()
        {
            var bar = new ResultBarPanel();
            // The losing AKo and 72o come first, then the winning QQ, then the losing J2o.
            bar.ShowHands(PositionType.Button, new List<PlayerHandStats>
            {
                new PlayerHandStats { holeCards = "AKo", handCount = 2, bb100Total = -3, NetAmountWon = -6 },
                new PlayerHandStats { holeCards = "72o", handCount = 1, bb100Total = -1, NetAmountWon = -2 },
                new PlayerHandStats { holeCards = "QQ", handCount = 1, bb100Total = 2, NetAmountWon = 4 },
                new PlayerHandStats { holeCards = "J2o", handCount = 1, bb100Total = -9, NetAmountWon = -18 },
            });

            // -8 is AKo's -6 plus 72o's -2; J2o's -18 comes after the winning QQ and is not
            // counted.
            Assert.Equal(-8.0, bar.SumLeadingNetAmount());
            Assert.Equal(-200.0, bar.AverageLeadingPercent());
            // Asked for five, it gives two entries, the two leading losing groups. The first
            // carries AKo's -6 and an Index of 2, matching its two hands, and a limit of 1 cuts
            // the list to one.
            var top = bar.BuildTopEntries(5);
            Assert.Equal(2, top.Count);
            Assert.Equal(-6.0, top[0].Amount);
            Assert.Equal(2, top[0].Index);
            Assert.Single(bar.BuildTopEntries(1));

            // A repaint keeps one colour a group, and a redraw disposes the labels it drops.
            MethodInfo paint = typeof(ResultBarPanel).GetMethod("UpdateLevel", BindingFlags.NonPublic | BindingFlags.Instance);
            using (var image = new System.Drawing.Bitmap(10, 10))
            using (var graphics = System.Drawing.Graphics.FromImage(image))
            {
                paint.Invoke(bar, new object[] { graphics });
                PictureBox box = Field<PictureBox>(bar, "pictureBox1");
                // A label from the first paint, kept to check whether the redraw disposes it.
                Label dropped = box.Controls.OfType<Label>().First(l => l.Name != "lblPosition");
                paint.Invoke(bar, new object[] { graphics });
                // After two paints there are still four colours, one per group, so a repaint adds
                // none.
                Assert.Equal(4, bar.GetResultBar().ColorList.Count);
                bar.RequestRedraw();
                paint.Invoke(bar, new object[] { graphics });
                Assert.True(dropped.IsDisposed);
                // After the redraw there are eight labels besides the position label, for four
                // groups.
                Assert.Equal(8, box.Controls.OfType<Label>().Count(l => l.Name != "lblPosition"));
            }
        }

        [Fact]
        public void PositionStats_ScenarioFilterKeepsTheRowsHandsOfItsScenario()
        {
            HM2PlayerHand coldCall = Hand("1", "AKo", -4m);
            coldCall.DidColdCall = true;
            HM2PlayerHand raised = Hand("2", "QQ", 6m);
            raised.DidPFR = true;
            raised.InPositionOnFlop = true;
            HM2PlayerHand other = Hand("3", "72o", -2m);
            var hands = new IHM2PlayerHand[] { coldCall, raised, other };
            double total = 99;
            double avg = 1;

            // Cards outside the list AKo,QQ are dropped, so 72o never appears. total is set to the
            // kept hands' net, -4 + 6 = 2, replacing the 99 passed in.
            var all = PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.All, ref total, ref avg, true, false, "", false, 0, From, To, hands);
            Assert.Equal(new[] { "1", "2" }, all.Select(h => h.GameNumber).ToArray());
            Assert.Equal(2.0, total);
            // avg adds the big blinds onto the value passed in: 1 - 2 + 3.
            Assert.Equal(2.0, avg);

            // Reset so that the OpenLimp total can be read on its own.
            total = avg = 0;
            // The assertions show which flags each key keeps: the cold call under OpenLimp and
            // Unopened, the in-position preflop raiser under OpenLimpHand and OpenRaise. The total
            // here is -4, the cold call's net alone.
            Assert.Equal(new[] { "1" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.OpenLimp, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
            Assert.Equal(-4.0, total);
            Assert.Equal(new[] { "2" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.OpenLimpHand, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
            Assert.Equal(new[] { "1" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.Unopened, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
            Assert.Equal(new[] { "2" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.OpenRaise, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
        }

        // Runs an action and closes each message box it shows; returns how many it showed.
        static int MessageBoxesShownBy(Action action)
        {
            // The predicate accepts every form, so any modal form counts, not only message boxes.
            return ModalFormsClosedDuring(action, form => true).Count;
        }

        // Runs an action and closes each modal form that it shows and that close picks; returns those forms.
        internal static List<Form> ModalFormsClosedDuring(Action action, Func<Form, bool> close)
        {
            var shown = new List<Form>();
            // A Windows Forms timer ticks on the UI thread. A modal dialog runs its own message
            // loop, so the tick fires while action is blocked in it, and closing the form lets
            // action return.
            var timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                // The open forms are copied with ToList before any is closed, because closing
                // changes Application.OpenForms. Only modal forms are touched, so the test's own
                // shown windows stay open.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && close(f)).ToList())
                {
                    form.Close();
                    shown.Add(form);
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopped in finally, so an action that throws does not leave the timer closing
                // the dialogs of later tests.
                timer.Stop();
            }
            return shown;
        }

        static T Field<T>(object owner, string name)
        {
            // Looks the field up on the owner's runtime type, so a private field declared in a
            // base class is not found. A missing name makes GetField return null, and GetValue
            // then throws NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void Gauge_ScoresTheHandCountOnItsThreePieces()
        {
            // Only the constructor's effects are used; the instance is dropped.
            new LeakBuster2._5.UCStep1New();
            var page = new GaugeResultPage();
            // Hand counts mapped to the expected score: a count below zero gives 0, and 200000 or
            // more gives 100.
            var scores = new Dictionary<int, string>
            {
                { 25000, "35" }, { 75000, "75" }, { 150000, "90" }, { 200000, "100" }, { 900000, "100" }, { -10, "0" },
            };
            foreach (var pair in scores)
            {
                page.DrawGauge(pair.Key);
                Assert.Equal("Leak-O-Meter Score: " + pair.Value + " out of 100", Field<Label>(page, "PercentLabel").Text);
            }
        }

        [Fact]
        public void NextRefusesWithoutALeakAndGoesOnWithOne()
        {
            var window = new LeakBuster2._.Mainf();
            // Steps 3 and 4 get empty panels so the window has pages to move to.
            window.AddStep(3, new Panel());
            window.AddStep(4, new Panel());
            var page = new GaugeResultPage();

            // With no secondary entries, Proceed shows one box and does not move to step 3.
            Assert.Equal(1, MessageBoxesShownBy(page.Proceed));
            Assert.NotEqual(3, window.CurrentStep);

            page.SecondaryEntries.Add(new RankedPlayer(new ConfigSection()));
            Assert.Equal(0, MessageBoxesShownBy(page.Proceed));
            Assert.Equal(3, window.CurrentStep);

            // Step 3 goes on only when a group of its last run holds an entry.
            var report = new ReportPanel();
            ComboBox period = Field<ComboBox>(report, "periodComboBox");
            // The period box's Tag holds the groups of the last run. Both groups are empty here,
            // so step 3 refuses to go on.
            period.Tag = new List<List<RankedPlayer>> { new List<RankedPlayer>(), new List<RankedPlayer>() };
            Assert.Equal(1, MessageBoxesShownBy(report.ValidateAndRun));
            Assert.Equal(3, window.CurrentStep);
            ((List<List<RankedPlayer>>)period.Tag)[1].Add(new RankedPlayer(new ConfigSection()));
            Assert.Equal(0, MessageBoxesShownBy(report.ValidateAndRun));
            Assert.Equal(4, window.CurrentStep);
            window.Dispose();
        }

        [Fact]
        public void PositionStats_BandAdviceFollowsTheScenarioSums()
        {
            HM2PlayerHand shared = Hand("1", "AKo", -4m);
            HM2PlayerHand limpOnly = Hand("2", "QQ", -2m);
            // Twelve rows of five scenarios; a cell is { amount won, hands } or empty.
            var vals = new List<Dictionary<PositionStatsControl.ScenarioKey, object[]>>();
            // Every key of every row is set to null, so a lookup finds an empty cell rather than a
            // missing key.
            for (int row = 0; row < 12; row++)
            {
                var cells = new Dictionary<PositionStatsControl.ScenarioKey, object[]>();
                foreach (PositionStatsControl.ScenarioKey key in Enum.GetValues(typeof(PositionStatsControl.ScenarioKey)))
                {
                    cells[key] = null;
                }
                vals.Add(cells);
            }
            vals[0][PositionStatsControl.ScenarioKey.OpenLimp] = new object[] { -6.0, new List<IHM2PlayerHand> { shared, limpOnly } };
            vals[3][PositionStatsControl.ScenarioKey.OpenLimpHand] = new object[] { -4.0, new List<IHM2PlayerHand> { shared } };
            // FindLeaks is private and static. Invoke writes its ref and out arguments back into
            // the args array, which is how the count and the hand map are read after each call.
            MethodInfo findLeaks = typeof(PositionStatsControl).GetMethod("FindLeaks", BindingFlags.Static | BindingFlags.NonPublic);

            // Each call below builds a new args array, with the fourth and sixth items back at 0
            // and null.
            object[] args = { vals, PositionStatsControl.RowBand.BandOne, false, 0, null, null, true };
            var advice = (List<string>)findLeaks.Invoke(null, args);
            // Limping and raising after a limp both lose in band one: that advice alone.
            Assert.Equal(new[] { LocalText.StringTable.Get(740912) }, advice);
            // The count comes back as 2 for this band.
            Assert.Equal(2, (int)args[3]);
            var hands = (Dictionary<string, List<IHM2PlayerHand>>)args[5];
            // The hand map holds only the shared hand, the one hand of the losing row-3 cell.
            Assert.Equal(new[] { shared }, hands[LocalText.StringTable.Get(740900)]);

            // Limping loses while the other two win: the advice without hands.
            vals[3][PositionStatsControl.ScenarioKey.OpenLimpHand] = new object[] { 4.0, new List<IHM2PlayerHand> { shared } };
            vals[4][PositionStatsControl.ScenarioKey.Unopened] = new object[] { 2.0, new List<IHM2PlayerHand>() };
            args = new object[] { vals, PositionStatsControl.RowBand.BandOne, false, 0, null, null, true };
            Assert.Equal(new[] { LocalText.StringTable.Get(740948) }, (List<string>)findLeaks.Invoke(null, args));
            // With the raise after a limp now winning, no hands are kept.
            Assert.Empty((Dictionary<string, List<IHM2PlayerHand>>)args[5]);

            // Band two is row 9 alone: a losing open raise there is its leak.
            args = new object[] { vals, PositionStatsControl.RowBand.BandTwo, false, 0, null, null, true };
            // Row 9 is still empty, so band two gives no advice.
            Assert.Empty((List<string>)findLeaks.Invoke(null, args));
            vals[9][PositionStatsControl.ScenarioKey.OpenRaise] = new object[] { -1.0, new List<IHM2PlayerHand> { limpOnly } };
            args = new object[] { vals, PositionStatsControl.RowBand.BandTwo, false, 0, null, null, true };
            Assert.Equal(new[] { LocalText.StringTable.Get(741062) }, (List<string>)findLeaks.Invoke(null, args));
        }

        [Fact]
        public void ReportCard_StatRowsCarryEachGradedEntry()
        {
            // A six-max entry at 35, above its upper bound of 30, marked as a leak.
            var sixMaxLeak = new ConfigSection { StatName = "VPIP_Patient", Is6Max = true, OptHigh1 = 30, OptLow1 = 20, OptHigh2 = 50, CurrentValue = 35, Score = 4.5, IsLeak = true };
            // A full-ring entry at 35: under its own upper bound of 40, though above the six-max
            // bound of 10.
            var fullRingNear = new ConfigSection { StatName = "PFR_TAG", Is6Max = false, OptHigh1 = 10, OptHigh2 = 40, OptLow2 = 30, CurrentValue = 35, Score = 7, IsPotentialLeak = true };
            // A six-max entry without OptHigh1.
            var noRange = new ConfigSection { StatName = "AF_TAG", Is6Max = true, CurrentValue = 2 };

            var rows = ReportPanel.BuildStatRows(new List<List<RankedPlayer>>
            {
                new List<RankedPlayer> { new RankedPlayer(sixMaxLeak) },
                new List<RankedPlayer> { new RankedPlayer(noRange), new RankedPlayer(fullRingNear) },
            });

            // An entry with no six-max range is left out.
            Assert.Equal(new[] { "VPIP_Patient", "PFR_TAG" }, rows.Select(r => r.Id).ToArray());
            // Weight carries CurrentValue and Gap carries Score; IsVisible follows IsLeak and
            // IsFlagged follows IsPotentialLeak.
            Assert.Equal(new[] { 35.0, 35.0 }, rows.Select(r => r.Weight).ToArray());
            Assert.Equal(new[] { 4.5, 7.0 }, rows.Select(r => r.Gap).ToArray());
            Assert.Equal(new[] { true, false }, rows.Select(r => r.IsVisible).ToArray());
            Assert.Equal(new[] { false, true }, rows.Select(r => r.IsFlagged).ToArray());
            // Above the upper bound of its own table size only.
            Assert.Equal(new[] { true, false }, rows.Select(r => r.IsRequired).ToArray());
        }

        [Fact]
        public void StakeReport_PeriodChoiceFillsEachPositionsBar()
        {
            new LeakBuster2._5.UCHeader();
            var panel = new StakeReports.StakeReportPanel();
            // DateFilter is static, so these settings stay for any later test that reads it.
            StakeReports.StakeReportPanel.DateFilter.PlayerName = "1 Table NLHE";
            StakeReports.StakeReportPanel.DateFilter.AllDates = false;
            StakeReports.StakeReportPanel.DateFilter.FromDate = From;
            StakeReports.StakeReportPanel.DateFilter.ToDate = To;
            var hands = new IHM2PlayerHand[] { Hand("1", "AKo", -4m), Hand("2", "AKo", -8m), Hand("3", "QQ", 6m), Hand("4", "72o", -2m), Hand("5", "J2o", -6m, seat: 1) };

            // Saving the report stops at the state file's hidden layout, whose error is closed here.
            WithHands(hands, () => MessageBoxesShownBy(() => Field<ComboBox>(panel, "periodComboBox").SelectedIndex = 1));

            // One bar per position. With Hand's seats, bar 3 is filled from the button's hands and
            // bar 2 from the cutoff's.
            var bars = Field<ResultBarPanel[]>(panel, "resultBars");
            // -14 is AKo's -12 plus 72o's -2; QQ wins and is not counted.
            Assert.Equal(-14.0, bars[3].SumLeadingNetAmount());
            Assert.Equal(-6.0, bars[2].SumLeadingNetAmount());
            // No hands at this position, so the bar sums to zero.
            Assert.Equal(0.0, bars[0].SumLeadingNetAmount());
        }

        [Fact]
        public void Grading_RatesAStatisticAgainstItsTableSizesThresholds()
        {
            // Scoring range [20, 30] and optimal range [18, 28] for six-max; other table sizes are
            // rated against their own fields.
            Func<double, ConfigSection> section = value => new ConfigSection
            {
                StatName = "VPIP", CurrentValue = value,
                ScrHigh1 = 30, ScrLow1 = 20, Multi1H = 1, Multi1L = 2, OptHigh1 = 28, OptLow1 = 18,
                ScrHigh2 = 100, ScrLow2 = 0, Multi2H = 1, Multi2L = 1, OptHigh2 = 90, OptLow2 = 10,
                AdviceHighNB = "high", AdviceHighLeakInRangeNB = "high in range", AdviceLowNB = "low",
                AdviceHighTitleNB = "high title", AdviceHighLink = "high link",
            };

            // 5 above the scoring range rates 5; with no score ranges the score is (1 + 5) / 2.
            ConfigSection tooHigh = section(35);
            // The flag picks the table size. true grades against the 1-suffixed fields; false
            // grades against the 2-suffixed ones and leaves Is6Max false.
            ReportPanel.UpdateEntryState(tooHigh, true);
            Assert.Equal(5.0, tooHigh.LISScore);
            Assert.Equal(3.0, tooHigh.Score);
            Assert.True(tooHigh.IsLeak);
            Assert.False(tooHigh.IsPotentialLeak);
            // A high value copies the High advice, its title and its link into the Current fields.
            Assert.True(tooHigh.ShowingAdviceHigh);
            Assert.Equal("high", tooHigh.CurrentAdviceNB);
            Assert.Equal("high title", tooHigh.CurrentAdviceTitleNB);
            Assert.Equal("high link", tooHigh.CurrentAdviceLink);

            // Inside the scoring range it rates 10 and scores 5.5: a minor leak, above the middle
            // of the optimal range and inside it.
            ConfigSection inside = section(25);
            // 25 lies in [20, 30] and above 23, the middle of [18, 28].
            ReportPanel.UpdateEntryState(inside, true);
            Assert.Equal(10.0, inside.LISScore);
            Assert.False(inside.IsLeak);
            Assert.True(inside.IsPotentialLeak);
            Assert.Equal("high in range", inside.CurrentAdviceNB);

            // 4 below the range at a low multiplier of 2 rates 2.
            ConfigSection tooLow = section(16);
            ReportPanel.UpdateEntryState(tooLow, true);
            Assert.Equal(2.0, tooLow.LISScore);
            Assert.True(tooLow.ShowingAdviceLow);
            Assert.Equal("low", tooLow.CurrentAdviceNB);

            // The same value at the other table size is inside its wide range, and below the
            // middle of its optimal range [10, 90].
            ConfigSection fullRing = section(35);
            ReportPanel.UpdateEntryState(fullRing, false);
            Assert.Equal(10.0, fullRing.LISScore);
            Assert.False(fullRing.Is6Max);
            Assert.True(fullRing.ShowingAdviceLow);

            // An unregistered licence grades only the free statistics.
            Assert.True(GaugeResultPage.IsAvailable(GaugeResultPage.FreeStatNames[0]));
            Assert.False(GaugeResultPage.IsAvailable("VPIP"));
        }
    }
}
