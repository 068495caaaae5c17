using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ReplayEvents;
using ReplayModel;
using ReplayOverlay;
using Replayer;
using Xunit;

namespace App.Tests
{
    public class ReplayerTests
    {
        /// <summary>
        /// Reads a private instance field by name. GetField returns null for a renamed field, so
        /// these tests then fail with a NullReferenceException rather than an assertion message.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// OnClick is protected. Invoking it raises Click with no mouse input and no visible
        /// window.
        /// </summary>
        static void Click(Control c) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });

        static string[] Shown(UCReplayer r) => Field<ListBox>(r, "lstLines").Items.Cast<string>().ToArray();

        /// <summary>
        /// Six lines over streets 0, 1 and 2; street 2 holds only the SecKeyPlayed line.
        /// </summary>
        static List<SeatEntry> Lines() => new List<SeatEntry>
        {
            new SeatEntry(0, SeatEntry.ActionType.SecKeyDownDT, "seat"),
            new SeatEntry(0, SeatEntry.ActionType.Deal, "hole"),
            new SeatEntry(0, SeatEntry.ActionType.Act, "raise"),
            new SeatEntry(1, SeatEntry.ActionType.Deal, "flop"),
            new SeatEntry(1, SeatEntry.ActionType.Act, "bet"),
            new SeatEntry(2, SeatEntry.ActionType.SecKeyPlayed, "wins"),
        };

        const string Hand = @"PokerStars Hand #5550001: Hold'em No Limit ($0.25/$0.50 USD) - 2024/03/02 20:15:00 ET
Table 'Vega' 6-max Seat #1 is the button
Seat 1: Ann ($50 in chips)
Seat 2: Ben ($50 in chips)
Ann: posts small blind $0.25
Ben: posts big blind $0.50
*** HOLE CARDS ***
Dealt to Ann [Tc Th]
Ann: raises $1 to $1.50
Ben: calls $1
*** FLOP *** [2d 7s Jc]
Ben: checks
Ann: bets $2
Ben: calls $2
*** TURN *** [2d 7s Jc] [Kh]
Ben: checks
Ann: checks
*** RIVER *** [2d 7s Jc Kh] [3c]
Ben: bets $4
Ann: calls $4
*** SHOW DOWN ***
Ben: shows [Ks Qd] (a pair of Kings)
Ann: mucks hand
Ben collected $14.50 from pot
*** SUMMARY ***
Total pot $15 | Rake $0.50
Board [2d 7s Jc Kh 3c]
Seat 1: Ann (button) (small blind) mucked [Tc Th]
Seat 2: Ben (big blind) showed [Ks Qd] and won ($14.50)";

        /// <summary>
        /// Labels come in pairs per seat: the cards label, then the name label.
        /// </summary>
        static string[] Cards(UCReplayer r) =>
            Field<EntryListPanel>(r, "entryList").Controls.Cast<Label>().Select(l => l.Text).ToArray();

        [Fact]
        public void RemoteStepsThroughAConvertedHand()
        {
            var r = new UCReplayer();
            // The standardized history as HM2PlayerHand.GetStandardizedHandHistory gives it.
            r.LoadHand(HHConverters.HandConverter.Convert(Hand).ToString());
            var remote = Field<UCNewRemote>(r, "remote");
            Control next = Field<Control>(remote, "picNext"), previous = Field<Control>(remote, "picPrevious"),
                first = Field<Control>(remote, "picFR"), last = Field<Control>(remote, "picFF"), play = Field<Control>(remote, "picPlayPause");
            // Steps run 0 to 3: preflop, flop, turn and river. Showdown lines belong to the last
            // step.
            Assert.Equal(3, remote.MaxValue);
            Assert.Equal("Ben Calls 1", Shown(r).Last());
            // Ben's cards label stays empty until the showdown step. Ann's name takes the suffix
            // that a marked entry gets in the layout test.
            Assert.Equal(new[] { "TcTh", "Ann#5200", "", "Ben" }, Cards(r));
            // At step 0 there is nothing before, so Previous is off.
            Assert.False(previous.Enabled);

            Click(next);
            Assert.Equal("Ben Calls 2", Shown(r).Last());
            Click(previous);
            Assert.Equal("Ben Calls 1", Shown(r).Last());
            Click(last);
            Assert.Equal(3, remote.CurrentValue);
            Assert.Contains("Ben Shows KsQd", Shown(r));
            Assert.Equal(new[] { "TcTh", "Ann#5200", "KsQd", "Ben" }, Cards(r));
            Assert.False(next.Enabled);
            Click(first);
            Assert.Equal(0, remote.CurrentValue);
            // Going back to step 0 hides Ben's cards again, so cards follow the current step
            // rather than accumulating.
            Assert.Equal("", Cards(r)[2]);

            // Play steps at once, then once a tick, and stops at the river.
            var timer = Field<Timer>(remote, "timer");
            // OnTick is protected. Invoking it raises Tick without waiting for the interval or a
            // message loop.
            var tick = typeof(Timer).GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance);
            // Play moves from step 0 to 1 at once. Two ticks then reach step 3, and the third
            // shows it never goes past the last step.
            Click(play);
            Assert.Equal(1, remote.CurrentValue);
            Assert.True(timer.Enabled);
            for (int i = 0; i < 3; i++)
                tick.Invoke(timer, new object[] { EventArgs.Empty });
            Assert.False(timer.Enabled);
            Assert.Equal(3, remote.CurrentValue);
            Assert.False(play.Enabled);
            Assert.Equal("KsQd", Cards(r)[2]);
        }

        [Fact]
        public void NumberedPanelsJumpToTheirStreet()
        {
            var r = new UCReplayer();
            // No seat entries, so only the line list and the remote are filled.
            r.LoadEntries(Lines(), new List<ReplayEntry>());
            var remote = Field<UCNewRemote>(r, "remote");
            // Street 2 holds only a result line, which the panels skip.
            Assert.Equal(new[] { true, true, false, false },
                new[] { "picBtnFR", "picBtnPrevious", "picBtnNext", "picBtnFF" }.Select(n => Field<Control>(remote, n).Enabled));

            // Previous lands on street 1, and the list shows every line up to and including that
            // street.
            Click(Field<Control>(remote, "picBtnPrevious"));
            Assert.Equal(1, remote.CurrentValue);
            Assert.Equal(new[] { "seat", "hole", "raise", "flop", "bet" }, Shown(r));

            Click(Field<Control>(remote, "picBtnFR"));
            Assert.Equal(0, remote.CurrentValue);
            Assert.Equal(new[] { "seat", "hole", "raise" }, Shown(r));
        }

        [Fact]
        public void HandWithoutHistoryLeavesAnEmptyReplayWithTheRemoteOff()
        {
            var r = new UCReplayer();
            // The replayer is filled first, so the next call must clear it rather than leave the
            // earlier hand.
            r.LoadHand(HHConverters.HandConverter.Convert(Hand).ToString());
            // The history query is a hidden string, so the data layer gives no history.
            LeakBuster2._5.FrmReplayer.LoadHand(new LeakBuster.BL.HM2PlayerHand { HandID = 1 }, r, null);
            var remote = Field<UCNewRemote>(r, "remote");
            Assert.Empty(Shown(r));
            Assert.False(Field<Control>(remote, "picBtnFR").Enabled);
            Assert.False(Field<Control>(remote, "picNext").Enabled);
            Assert.False(Field<Control>(remote, "picPlayPause").Enabled);
        }

        [Fact]
        public void ScreensOpenTheReplayInAWindowOfItsOwn()
        {
            // The replay opens as its own form and is found through OpenForms. It is closed in
            // finally so that later Single() lookups find only one.
            CollectionUtilities.ArrayMatching.ShowHandReplay(new LeakBuster.BL.HM2PlayerHand { HandID = 1 });
            var frm = Application.OpenForms.OfType<LeakBuster2._5.FrmReplayer>().Single();
            try
            {
                // HandID 1 gives no history here either, so the list is empty.
                Assert.Empty(Shown(Field<UCReplayer>(frm, "replayer")));
            }
            finally
            {
                frm.Close();
            }
        }

        [Fact]
        public void EntryListLaysOutColumnsOfThree()
        {
            var panel = new EntryListPanel();
            for (int n = 1; n <= 7; n++)
            {
                var entries = Enumerable.Range(0, n).Select(i => new ReplayEntry { Name = "p" + i, IsMarked = i == 1, Cards = new[] { "Ah", "Kd" } }).ToList();
                panel.LoadEntries(new EntryListEventArgs(entries, 0));
                Label[] labels = panel.Controls.Cast<Label>().ToArray();
                Assert.Equal(2 * n, labels.Length);
                for (int i = 0; i < n; i++)
                {
                    Label code = labels[2 * i], name = labels[2 * i + 1];
                    Assert.Equal("AhKd", code.Text);
                    Assert.Equal("p" + i + (i == 1 ? "#5200" : ""), name.Text);
                    // The name label always sits 40 pixels right of its cards label.
                    Assert.Equal(code.Left + 40, name.Left);
                    // Every third entry starts a new column at top 9. The others sit 2 pixels
                    // below the previous cards label.
                    Assert.Equal(i % 3 == 0 ? 9 : labels[2 * i - 2].Bottom + 2, code.Top);
                    // From the fourth entry on, each column starts 30 to 35 pixels right of the
                    // rightmost label of all earlier columns.
                    if (i >= 3)
                        Assert.InRange(code.Left, labels.Take(2 * (i / 3) * 3).Max(l => l.Right) + 30, labels.Take(2 * (i / 3) * 3).Max(l => l.Right) + 5 + 30);
                }
                // The first column is always the tallest, so its last cards label plus 10 sets the
                // height. For n = 7 the columns hold 3, 3 and 1, and labels[4] decides.
                Assert.Equal(labels[2 * Math.Min(n, 3) - 2].Bottom + 10, panel.Height);
                Assert.InRange(panel.Width, labels.Max(l => l.Right), labels.Max(l => l.Right) + 5);
            }
        }
    }
}
