using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster.BL;
using LeakBuster.BL.Enums;
using PokerStrategy;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Part 005's leak finder (step 8) and its screens: group building and choice over hands built
    /// here, handed in as the filtered selection the way UCStep8 publishes it.
    /// </summary>
    public class LeakFinderTests
    {
        static HM2PlayerHand Hand(string flag, decimal net, decimal netBB, short equity = 0)
        {
            var hand = new HM2PlayerHand { NetAmountWon = net, NetBigBlindsWon = netBB, EquityPCTWhenAllin = equity };
            hand.Step8Filters[flag] = true;
            return hand;
        }

        static List<ActionCandidate> Stage(int stage, params IHM2PlayerHand[] hands)
        {
            // The hand store reads through the chosen tracker database's repository, even when it hands
            // back the filtered selection.
            if (LBSettings.CurrentDB == null)
                LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "d" };
            LeakBusterModule.PTData.FilteredSelectedHands = hands;
            try
            {
                return ActionCandidate.GetGroupsByStage(stage, null, false, false, false, "1 Table NLHE", false, DateTime.MinValue, DateTime.MaxValue, -1);
            }
            finally
            {
                LeakBusterModule.PTData.FilteredSelectedHands = null;
            }
        }

        [Fact]
        public void Group_SumsTheMatchingHandsAndTheirBigBlindsPer100()
        {
            var groups = Stage(3, Hand("cbet_low", 5m, 2.5m, 40), Hand("cbet_low", -12m, -6m, 60), Hand("cbet_low", -3m, -1.5m), Hand("cbet_med", 100m, 50m));

            // Stage 3 runs its four builders in order; the second is the flop c-bet group.
            Assert.Equal(4, groups.Count);
            ActionCandidate flopBets = groups[1];
            Assert.Equal(3, flopBets.Actions.Count);
            Assert.Equal(-10d, flopBets.ExpectedValue);
            Assert.Equal(-5d * 100 / 3, flopBets.BlindsWonPercent, 6);
            // Only the two all-in hands count toward the equity average.
            Assert.Equal(2d, flopBets.EquityCount);
            Assert.Equal(50d, flopBets.AverageEquity);
            Assert.Equal("a_cbet_low", flopBets.Label);
            Assert.Equal("cbet_low", flopBets.Messages.Single().Key);
            // The call group holds the other hand; a winning group with hands is still shown.
            Assert.Equal(100d, groups[3].ExpectedValue);
        }

        [Fact]
        public void Group_IsChosenBySignAndByCount()
        {
            // Sign: the negative-score group is reported only while it loses money.
            Assert.Null(Stage(3, Hand("cbet_low_trend", 4m, 2m))[0]);
            Assert.Equal(-4d, Stage(3, Hand("cbet_low_trend", -4m, -2m))[0].ExpectedValue);
            // Count: an empty group gives no result.
            Assert.Null(Stage(3, Hand("cbet_low_trend", -4m, -2m))[1]);

            // Stage 1's split group: when the broad group loses, the narrower one is chosen only if
            // it holds at most a fifth of the broad group's hands.
            var broad = Enumerable.Range(0, 5).Select(i => (IHM2PlayerHand)Hand("cbet_low_facing_split", -1m, -1m)).ToList();
            ActionCandidate narrowChosen = Stage(1, broad.Concat(new[] { Hand("cbet_med_facing_split", 1m, 1m) }).ToArray())[5];
            Assert.Equal("CBet_med_facing_split", narrowChosen.Messages.Single().Key);
            ActionCandidate broadChosen = Stage(1, broad.Concat(new[] { Hand("cbet_med_facing_split", 1m, 1m), Hand("cbet_med_facing_split", 1m, 1m) }).ToArray())[5];
            Assert.Equal("CBet_low_facing_split", broadChosen.Messages.Single().Key);
            Assert.Equal(5, broadChosen.Actions.Count);
        }

        [Fact]
        public void ThreeBetCallsAreSortedByTheStackInBigBlinds()
        {
            Func<long, string, HM2PlayerHand> call = (cents, cards) => new HM2PlayerHand { HoleCardString = cards, CalledPreflopThreeBet = true, EffectiveStackSizeInCents = cents, HandBigBlindSize = 1, NetAmountWon = -4m, NetBigBlindsWon = -4m };
            string spotCards = LocalText.StringTable.Get(782160), deepCards = LocalText.StringTable.Get(780384);

            // Stage 0's third builder: a losing call out of position under 85 big blinds deep.
            Assert.Single(Stage(0, call(5000, spotCards))[2].Actions);
            Assert.Null(Stage(0, call(10000, spotCards))[2]);
            // A deep-stack call is one of over 130 big blinds.
            Assert.False(ActionCandidate.IsDeepStackThreeBetCall(call(5000, deepCards)));
            Assert.True(ActionCandidate.IsDeepStackThreeBetCall(call(15000, deepCards)));
        }

        [Fact]
        public void Stages_RaiseOneProgressEventPerBuilder()
        {
            var seen = new List<string>();
            EventHandler handler = (sender, e) => seen.Add(sender.ToString());
            ActionCandidate.Changed += handler;
            try
            {
                for (int stage = 0; stage <= 3; stage++)
                    Stage(stage);
            }
            finally
            {
                ActionCandidate.Changed -= handler;
            }
            // UCStep8 fills its bar from 19 events, one per builder of the four stages.
            Assert.Equal(19, seen.Count);
            Assert.Contains("a_cbet_low", seen);
        }

        [Fact]
        public void RunDialog_AnalysesTheHandsOfItsTableSize()
        {
            if (LBSettings.CurrentDB == null)
                LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "d" };
            // The player's hands as loaded from the tracker: a 6-max and a 9-max NL cash hand.
            Func<int, HM2PlayerHand_DB> row = players =>
            {
                var r = new HM2PlayerHand_DB { amt_bb = 1, cnt_players = players, date_played = new DateTime(2020, 6, 1) };
                foreach (var f in typeof(HM2PlayerHand_DB).GetFields().Where(f => f.FieldType == typeof(string)))
                    f.SetValue(r, "");
                r.limit_name = "NL";
                return r;
            };
            var data = (LeakBuster.BL.PTData)LeakBusterModule.PTData.Instance;
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var player = new Player();
            data.CurrentPlayer = player;
            typeof(LeakBuster.BL.PTData).GetField("_prevPlayer", flags).SetValue(data, player);
            typeof(LeakBuster.BL.PTData).GetField("_playerHands", flags).SetValue(data, new[] { row(6), row(9) });
            new LeakBuster2._5.UCHeader();
            var step8 = new LeakBuster2._5.UCStep8();
            var analysed = new List<int>();
            EventHandler seen = (s, e) => analysed.AddRange(LeakBusterModule.PTData.FilteredSelectedHands.Select(h => h.NumberOfPlayers));
            ActionCandidate.Changed += seen;
            // The report of the run cannot be saved here; its error dialog is closed as it comes.
            var closer = new System.Windows.Forms.Timer { Interval = 20 };
            closer.Tick += (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList()) f.Close(); };
            closer.Start();
            try
            {
                // The run dialog shows 6-Max, and Exclude villain is not ticked.
                typeof(LeakBuster2._5.UCStep8).GetMethod("StartAnalysis", flags, null, new[] { typeof(List<List<ActionCandidate>>), typeof(bool) }, null).Invoke(step8, new object[] { null, false });
            }
            finally
            {
                ActionCandidate.Changed -= seen;
                closer.Stop();
                typeof(LeakBuster.BL.PTData).GetField("_prevPlayer", flags).SetValue(data, null);
                typeof(LeakBuster.BL.PTData).GetField("_playerHands", flags).SetValue(data, null);
            }
            Assert.NotEmpty(analysed);
            Assert.All(analysed, players => Assert.Equal(6, players));
        }
    }
}

namespace App.Tests
{
    /// <summary>
    /// The header's complete analysis runs the steps in the window in turn and shows their
    /// progress.
    /// </summary>
    public class CompleteAnalysisTests
    {
        [Fact]
        public void CompleteAnalysis_RunsTheStepsInTurnWithProgress()
        {
            if (LBSettings.CurrentDB == null)
                LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "d" };
            var header = new LeakBuster2._5.UCHeader();
            new App.Lookup.GaugeResultPage();
            new StatPreviewForms.ReportPanel();
            new StakeReports.StakeReportPanel();
            new HandAnalysis.HandAnalysisControl();
            new LeakBuster2._5.UCStep8();
            var progress = new List<string>();
            bool runningSeen = true;
            foreach (var label in header.Controls.OfType<System.Windows.Forms.Label>())
                label.TextChanged += (s, e) => { progress.Add(((System.Windows.Forms.Label)s).Text); runningSeen &= header.RunningCompleteAnalysis || ((System.Windows.Forms.Label)s).Text == ""; };
            // A step that cannot save its result shows the error dialog; it is closed as it comes.
            var closer = new System.Windows.Forms.Timer { Interval = 20 };
            closer.Tick += (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList()) f.Close(); };
            closer.Start();
            LeakBusterModule.PTData.FilteredSelectedHands = new IHM2PlayerHand[0];
            try
            {
                header.RunCompleteAnalysis(null);
            }
            finally
            {
                LeakBusterModule.PTData.FilteredSelectedHands = null;
                closer.Stop();
            }

            // Step 4 first (its four period lines read the same while the period names are hidden),
            // then step 6, one line per situation in the order of its passes, then step 8, one line
            // per leak builder of the preflop round, the only one an unregistered user gets.
            var passes = progress.Where(p => p != "").ToList();
            Assert.Equal(1 + 12 + 5, passes.Count);
            Assert.Contains("#7528", passes[0]);
            for (int i = 0; i < 12; i++)
                Assert.Contains(HandAnalysis.HandAnalysisControl.GetPeriodLabel(i + 1), passes[1 + i]);
            Assert.All(passes.Skip(13), p => Assert.EndsWith("%", p));
            Assert.True(runningSeen);
            Assert.False(header.RunningCompleteAnalysis);
            Assert.Equal("", progress.Last());
        }
    }
}

namespace App.Tests
{
    /// <summary>
    /// Step 6: a situation's hands are summed per hole-card tile, the tile coloured by its sign, and
    /// each played tile's hands kept for the leak records.
    /// </summary>
    public class HandAnalysisTests
    {
        static T Field<T>(object target, string name)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;
            return (T)typeof(HandAnalysis.HandAnalysisControl).GetField(name, flags).GetValue(target);
        }

        [Fact]
        public void Situation_ColoursEachTileByItsNetAndKeepsItsHands()
        {
            if (LBSettings.CurrentDB == null)
                LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "d" };
            new LeakBuster2._5.UCHeader();
            var step6 = new HandAnalysis.HandAnalysisControl();
            var window = new System.Windows.Forms.Form();
            // The pair tiles carry no suffix: their key is the rank text twice.
            string winner = DatabaseAccess.LookupHelper.queryTexts[12] + DatabaseAccess.LookupHelper.queryTexts[12];
            string loser = DatabaseAccess.LookupHelper.queryTexts[11] + DatabaseAccess.LookupHelper.queryTexts[11];
            Func<string, decimal, bool, HM2PlayerHand> hand = (cards, net, threeBet) => new HM2PlayerHand { HoleCardString = cards, NetAmountWon = net, HandBigBlindSize = 1, DidThreeBet = threeBet, PositionAsInt = 0, HoleCardsAsIntArray = new short[] { 0, 1 } };
            // A stored result cannot be saved here; its error dialog is closed as it comes.
            var closer = new System.Windows.Forms.Timer { Interval = 20 };
            closer.Tick += (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.OfType<ErrorReporting.ExceptionDialog>().ToList()) f.Close(); };
            closer.Start();
            LeakBusterModule.PTData.FilteredSelectedHands = new IHM2PlayerHand[] { hand(winner, 10m, true), hand(loser, -4m, true), hand(loser, -2m, true), hand(loser, 50m, false) };
            try
            {
                // Shown for the first time, the step loads situation 1 (SB vs BB, open to
                // unregistered users), which takes every 3-bet hand.
                window.Controls.Add(step6);
                window.Show();
                System.Windows.Forms.Application.DoEvents();
                Assert.True(Field<System.Windows.Forms.RadioButton>(step6, "ActionRadio").Checked);
                // A click on a tile lists its hands of the situation.
                var losing = Field<List<BorderedLabels.BorderedLabel>>(step6, "holeCardControls").Single(t => ((DatabaseAccess.LookupHelper)t.Tag).Value == loser);
                typeof(System.Windows.Forms.Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(losing, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, 1, 1, 0) });
                var grid = Field<System.Windows.Forms.DataGridView>(step6, "comboGrid");
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(new[] { -4m, -2m }, grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => ((IHM2PlayerHand)r.Tag).NetAmountWon));
                Assert.True(losing.ShowBorder);
            }
            finally
            {
                window.Dispose();
                LeakBusterModule.PTData.FilteredSelectedHands = null;
                closer.Stop();
            }

            var tiles = Field<List<BorderedLabels.BorderedLabel>>(step6, "holeCardControls");
            Assert.Equal(169, tiles.Count);
            var winTile = tiles.Single(t => ((DatabaseAccess.LookupHelper)t.Tag).Value == winner);
            var loseTile = tiles.Single(t => ((DatabaseAccess.LookupHelper)t.Tag).Value == loser);
            Assert.Equal(10d, ((DatabaseAccess.LookupHelper)winTile.Tag).Amount);
            Assert.Equal(1, ((DatabaseAccess.LookupHelper)winTile.Tag).Index);
            Assert.Equal(System.Drawing.Color.FromArgb(170, 215, 189).ToArgb(), winTile.BackColor.ToArgb());
            Assert.Equal(-6d, ((DatabaseAccess.LookupHelper)loseTile.Tag).Amount);
            Assert.Equal(2, ((DatabaseAccess.LookupHelper)loseTile.Tag).Index);
            Assert.Equal(System.Drawing.Color.FromArgb(247, 143, 143).ToArgb(), loseTile.BackColor.ToArgb());
            Assert.Equal(System.Drawing.Color.White.ToArgb(), tiles.First(t => t != winTile && t != loseTile).BackColor.ToArgb());
            // Each played tile keeps its own hands under its key, for the saved leak's hands.
            var kept = Field<Dictionary<string, List<HandHistoryAnalysis.PlayerHandStats>>>(null, "comboLookup");
            Assert.Equal(new[] { loser, winner }.OrderBy(k => k), kept.Keys.OrderBy(k => k));
            Assert.Equal(2, kept[loser].Count);
        }

        [Fact]
        public void Situation_WithoutHandsAveragesToZero()
        {
            if (LBSettings.CurrentDB == null)
                LBSettings.CurrentDB = new DBInfo(PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "u", Pass = "p", Database = "d" };
            new LeakBuster2._5.UCHeader();
            var step6 = new HandAnalysis.HandAnalysisControl();
            var closer = new System.Windows.Forms.Timer { Interval = 20 };
            closer.Tick += (s, e) => { foreach (var f in System.Windows.Forms.Application.OpenForms.OfType<ErrorReporting.ExceptionDialog>().ToList()) f.Close(); };
            closer.Start();
            bool bb100 = LeakBuster2._5.UCHeader.ShowBB100;
            LeakBuster2._5.UCHeader.ShowBB100 = true;
            LeakBusterModule.PTData.FilteredSelectedHands = new IHM2PlayerHand[0];
            try
            {
                using (var window = new System.Windows.Forms.Form())
                {
                    window.Controls.Add(step6);
                    window.Show();
                    System.Windows.Forms.Application.DoEvents();
                }
                Assert.Equal("0", Field<System.Windows.Forms.Label>(step6, "FooterLabel").Text);
            }
            finally
            {
                LeakBuster2._5.UCHeader.ShowBB100 = bb100;
                LeakBusterModule.PTData.FilteredSelectedHands = null;
                closer.Stop();
            }
        }
    }
}
