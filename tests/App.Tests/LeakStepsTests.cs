using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HandHistoryAnalysis;
using HandResultBar;
using HandStatsViews;
using LeakBuster.BL;
using LeakBuster.BL.Enums;
using LeakBuster.BL.Env;
using Xunit;

namespace App.Tests
{
    // The leak-analysis steps read the one hand store (PTData) and the step header's statics: these
    // tests run alone, not beside other classes that set the same store.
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
        static readonly DateTime From = new DateTime(2020, 1, 1);
        static readonly DateTime To = new DateTime(2020, 12, 31);

        // A 6-max NL cash hand in the date range; seat 0 is the button, 1 the cutoff.
        static HM2PlayerHand Hand(string number, string cards, decimal net, int seat = 0, bool vpip = true)
        {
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
            var hands = new IHM2PlayerHand[]
            {
                Hand("1", "AKo", -4m),
                Hand("2", "AKo", -8m),
                Hand("3", "QQ", 6m),
                Hand("4", "72o", -2m),
                Hand("5", "T9s", -10m, vpip: false),
                Hand("6", "AKo", -20m, seat: 1),
            };

            List<PlayerHandStats> groups = WithHands(hands, () => PlayerHandStats.GetTopPlayersByBb100(null, "1 Table NLHE", false, 0, true, false, From, To, "any", PositionType.Button));

            Assert.Equal(new[] { "AKo", "72o", "QQ" }, groups.Select(g => g.holeCards).ToArray());
            Assert.Equal(new[] { 2, 1, 1 }, groups.Select(g => g.handCount).ToArray());
            Assert.Equal(-12f, groups[0].NetAmountWon);
            // -6 big blinds over 2 hands: -300 bb/100.
            Assert.Equal(-300f, groups[0].bb100);
            Assert.Equal(-100f, groups[1].bb100);
            // Weighted by hands: (-600 - 100 + 300) / 4.
            Assert.Equal(-100.0, PlayerHandStats.ComputeAverageBb100(groups), 6);

            List<PlayerHandStats> single = WithHands(hands, () => PlayerHandStats.GetHandsByPosition(null, "1 Table NLHE", false, true, false, 0, From, To, "any", PositionType.Button, "AKo"));
            Assert.Equal(new[] { "2", "1" }, single.Select(h => h.PokerHand_ID).ToArray());
            Assert.Equal(-4.0, single[0].bigBlindsWon);
        }

        [Fact]
        public void StakeReport_SortsGroupsByBb100OrByMoney()
        {
            // -100 bb/100 but -50 in money, against -200 bb/100 but -10 in money.
            var few = new PlayerHandStats { holeCards = "AA", handCount = 1, bb100Total = -1, NetAmountWon = -50 };
            var many = new PlayerHandStats { holeCards = "KK", handCount = 10, bb100Total = -20, NetAmountWon = -10 };
            bool shown = LeakBuster2._5.UCHeader.ShowBB100;
            try
            {
                LeakBuster2._5.UCHeader.ShowBB100 = true;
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
            bar.ShowHands(PositionType.Button, new List<PlayerHandStats>
            {
                new PlayerHandStats { holeCards = "AKo", handCount = 2, bb100Total = -3, NetAmountWon = -6 },
                new PlayerHandStats { holeCards = "72o", handCount = 1, bb100Total = -1, NetAmountWon = -2 },
                new PlayerHandStats { holeCards = "QQ", handCount = 1, bb100Total = 2, NetAmountWon = 4 },
                new PlayerHandStats { holeCards = "J2o", handCount = 1, bb100Total = -9, NetAmountWon = -18 },
            });

            Assert.Equal(-8.0, bar.SumLeadingNetAmount());
            Assert.Equal(-200.0, bar.AverageLeadingPercent());
            var top = bar.BuildTopEntries(5);
            Assert.Equal(2, top.Count);
            Assert.Equal(-6.0, top[0].Amount);
            Assert.Equal(2, top[0].Index);
            Assert.Single(bar.BuildTopEntries(1));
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

            var all = PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.All, ref total, ref avg, true, false, "", false, 0, From, To, hands);
            Assert.Equal(new[] { "1", "2" }, all.Select(h => h.GameNumber).ToArray());
            Assert.Equal(2.0, total);
            // avg adds the big blinds onto the value passed in: 1 - 2 + 3.
            Assert.Equal(2.0, avg);

            total = avg = 0;
            Assert.Equal(new[] { "1" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.OpenLimp, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
            Assert.Equal(-4.0, total);
            Assert.Equal(new[] { "2" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.OpenLimpHand, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
            Assert.Equal(new[] { "1" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.Unopened, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
            Assert.Equal(new[] { "2" }, PlayerHandStats.FilterHands(null, "AKo,QQ", PositionStatsControl.ScenarioKey.OpenRaise, ref total, ref avg, true, false, "", false, 0, From, To, hands).Select(h => h.GameNumber).ToArray());
        }

        // Runs an action and closes each message box it shows; returns how many it showed.
        static int MessageBoxesShownBy(Action action)
        {
            int shown = 0;
            var timer = new Timer { Interval = 20 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    form.Close();
                    shown++;
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
            }
            return shown;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void PositionStats_BandAdviceFollowsTheScenarioSums()
        {
            HM2PlayerHand shared = Hand("1", "AKo", -4m);
            HM2PlayerHand limpOnly = Hand("2", "QQ", -2m);
            // Twelve rows of five scenarios; a cell is { amount won, hands } or empty.
            var vals = new List<Dictionary<PositionStatsControl.ScenarioKey, object[]>>();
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
            MethodInfo findLeaks = typeof(PositionStatsControl).GetMethod("FindLeaks", BindingFlags.Static | BindingFlags.NonPublic);

            object[] args = { vals, PositionStatsControl.RowBand.BandOne, false, 0, null, null, true };
            var advice = (List<string>)findLeaks.Invoke(null, args);
            // Limping and raising after a limp both lose in band one: that advice alone.
            Assert.Equal(new[] { LocalText.StringTable.Get(740912) }, advice);
            Assert.Equal(2, (int)args[3]);
            var hands = (Dictionary<string, List<IHM2PlayerHand>>)args[5];
            Assert.Equal(new[] { shared }, hands[LocalText.StringTable.Get(740900)]);

            // Limping loses while the other two win: the advice without hands.
            vals[3][PositionStatsControl.ScenarioKey.OpenLimpHand] = new object[] { 4.0, new List<IHM2PlayerHand> { shared } };
            vals[4][PositionStatsControl.ScenarioKey.Unopened] = new object[] { 2.0, new List<IHM2PlayerHand>() };
            args = new object[] { vals, PositionStatsControl.RowBand.BandOne, false, 0, null, null, true };
            Assert.Equal(new[] { LocalText.StringTable.Get(740948) }, (List<string>)findLeaks.Invoke(null, args));
            Assert.Empty((Dictionary<string, List<IHM2PlayerHand>>)args[5]);

            // Band two is row 9 alone: a losing open raise there is its leak.
            args = new object[] { vals, PositionStatsControl.RowBand.BandTwo, false, 0, null, null, true };
            Assert.Empty((List<string>)findLeaks.Invoke(null, args));
            vals[9][PositionStatsControl.ScenarioKey.OpenRaise] = new object[] { -1.0, new List<IHM2PlayerHand> { limpOnly } };
            args = new object[] { vals, PositionStatsControl.RowBand.BandTwo, false, 0, null, null, true };
            Assert.Equal(new[] { LocalText.StringTable.Get(741062) }, (List<string>)findLeaks.Invoke(null, args));
        }

        [Fact]
        public void StakeReport_PeriodChoiceFillsEachPositionsBar()
        {
            new LeakBuster2._5.UCHeader();
            var panel = new kHEtwMt38KxvYG79Y3.StakeReportPanel();
            kHEtwMt38KxvYG79Y3.StakeReportPanel.DateFilter.PlayerName = "1 Table NLHE";
            kHEtwMt38KxvYG79Y3.StakeReportPanel.DateFilter.AllDates = false;
            kHEtwMt38KxvYG79Y3.StakeReportPanel.DateFilter.FromDate = From;
            kHEtwMt38KxvYG79Y3.StakeReportPanel.DateFilter.ToDate = To;
            var hands = new IHM2PlayerHand[] { Hand("1", "AKo", -4m), Hand("2", "AKo", -8m), Hand("3", "QQ", 6m), Hand("4", "72o", -2m), Hand("5", "J2o", -6m, seat: 1) };

            // Saving the report stops at the state file's hidden layout, whose error is closed here.
            WithHands(hands, () => MessageBoxesShownBy(() => Field<ComboBox>(panel, "periodComboBox").SelectedIndex = 1));

            var bars = Field<ResultBarPanel[]>(panel, "resultBars");
            Assert.Equal(-14.0, bars[3].SumLeadingNetAmount());
            Assert.Equal(-6.0, bars[2].SumLeadingNetAmount());
            Assert.Equal(0.0, bars[0].SumLeadingNetAmount());
        }
    }
}
