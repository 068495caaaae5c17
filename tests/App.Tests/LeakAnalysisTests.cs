/*
 * Tests the rules that pick hands for a leak analysis, group them into stakes, keep the filter
 * dialog's record, apply the licence gate and store state encrypted, then drives the leak-analysis
 * window itself. Hand builds each test hand with only the fields the selectors read, and Numbers
 * sorts game numbers so an assertion checks which hands were kept, not the order returned. The
 * window tests force LeakBusterTests' static constructor to run first, so the settings folder is
 * already redirected. Each window test also runs inside WithTestersDatabase, which points the
 * window at a temporary database file and removes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HandSelection;
using LeakBuster.BL;
using LeakBuster2._5;
using Xunit;

namespace App.Tests
{
    /// <summary>
    /// Part 005's shared rules: hand selection, stakes, the filter record, the licence gate and the
    /// encrypted store.
    /// </summary>
    public class LeakAnalysisTests
    {
        /// <summary>
        /// From and To bound most selections below; "h-to" falls exactly on To, which shows that
        /// the end date is kept by a plain selection.
        /// </summary>
        static readonly DateTime From = new DateTime(2020, 1, 1);
        static readonly DateTime To = new DateTime(2020, 12, 31);

        /// <summary>
        /// Defaults make a six-seat no-limit hold'em cash hand; GameTypeDescription follows the
        /// limit, so limit 7 reads "NL7", and GameInfo is created so a test can set an ante on it.
        /// </summary>
        static HM2PlayerHand Hand(string number, int players, DateTime when, int seat = 0, GameType game = GameType.HoldemNL, bool tourney = false, int limit = 1)
        {
            return new HM2PlayerHand
            {
                GameNumber = number,
                NumberOfPlayers = players,
                HandTimestamp = when,
                PositionAsInt = seat,
                HandPokerGame = game,
                IsTourney = tourney,
                LimitID = limit,
                GameTypeDescription = "NL" + limit,
                GameInfo = new GameInfo(),
            };
        }

        /// <summary>
        /// Sorted by game number so the expected arrays can be written in any fixed order, whatever
        /// order SelectHands returns.
        /// </summary>
        static string[] Numbers(IHM2PlayerHand[] hands)
        {
            return hands.Select(h => h.GameNumber).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void SelectHands_KeepsCashHandsOfTheTableSizeGameAndDates()
        {
            // Each hand differs from "a6" in one respect: seat count ("b5", "c9", "d4"), a date
            // after To ("e-late"), the game ("f-plo"), a tournament ("g-mtt") or a date on the
            // last day ("h-to").
            var hands = new IHM2PlayerHand[]
            {
                Hand("a6", 6, new DateTime(2020, 3, 1)),
                Hand("b5", 5, new DateTime(2020, 4, 1)),
                Hand("c9", 9, new DateTime(2020, 5, 1)),
                Hand("d4", 4, new DateTime(2020, 5, 1)),
                Hand("e-late", 6, new DateTime(2021, 1, 2)),
                Hand("f-plo", 6, new DateTime(2020, 6, 1), game: GameType.OmahaPL),
                Hand("g-mtt", 6, new DateTime(2020, 6, 1), tourney: true),
                Hand("h-to", 6, To),
            };

            // With the first flag and the hold'em label, five- and six-player cash hands inside
            // the dates stay: "d4" has too few players, "c9" too many, "g-mtt" is a tournament,
            // "f-plo" is another game and "e-late" is out of range.
            Assert.Equal(new[] { "a6", "b5", "h-to" }, Numbers(HandSelector.SelectHands(true, false, false, false, From, To, "1 Table NLHE", null, 0, hands)));
            // The 6-Max table size sets both of the first two flags.
            Assert.Equal(new[] { "a6", "b5", "h-to" }, Numbers(HandSelector.SelectHands(true, true, false, false, From, To, "1 Table NLHE", null, 0, hands)));
            // The third flag picks full-ring tables, so only the nine-player hand is left.
            Assert.Equal(new[] { "c9" }, Numbers(HandSelector.SelectHands(false, false, true, false, From, To, "1 Table NLHE", null, 0, hands)));
            // The game label, not the hand's own description, chooses the game: "1 Table PLO"
            // keeps only the Omaha hand.
            Assert.Equal(new[] { "f-plo" }, Numbers(HandSelector.SelectHands(true, false, false, false, From, To, "1 Table PLO", null, 0, hands)));
            // A label that names no game matches no hand rather than all of them.
            Assert.Empty(HandSelector.SelectHands(true, false, false, false, From, To, "no such game", null, 0, hands));
            // All time runs up to now, so the later hand comes in too.
            Assert.Equal(new[] { "a6", "b5", "e-late", "h-to" }, Numbers(HandSelector.SelectHands(true, false, false, true, From, To, "1 Table NLHE", null, 0, hands)));
        }

        [Fact]
        public void SelectHands_CapKeepsTheNewestAndPositionFilters()
        {
            var hands = new IHM2PlayerHand[]
            {
                Hand("old", 6, new DateTime(2020, 2, 1), seat: 0),
                Hand("mid", 6, new DateTime(2020, 3, 1), seat: 9),
                Hand("new", 6, new DateTime(2020, 4, 1), seat: 0),
            };

            // A cap of 2 keeps the two newest by timestamp: "new" (April) and "mid" (March), while
            // "old" (February) drops out.
            Assert.Equal(new[] { "mid", "new" }, Numbers(HandSelector.SelectHands(true, false, false, false, From, To, "1 Table NLHE", null, 2, hands)));
            // Position 0 counts as the button here, so both seat-0 hands pass and the seat-9 hand
            // does not.
            Assert.Equal(new[] { "new", "old" }, Numbers(HandSelector.SelectHandsFiltered(true, false, false, false, From, To, "1 Table NLHE", null, 0, PositionType.Button, hands)));
            // Position 9 counts as the small blind, leaving only "mid".
            Assert.Equal(new[] { "mid" }, Numbers(HandSelector.SelectHandsFiltered(true, false, false, false, From, To, "1 Table NLHE", null, 0, PositionType.SmallBlind, hands)));
        }

        [Fact]
        public void SelectHands_WithAStakeTakesItsOwnHandsInsideTheDates()
        {
            // All three hands share limit 7, so GetAllStakes makes exactly one stake from them;
            // the selection below then passes an empty hand array, so every kept hand must come
            // from this stake.
            var stake = Stake.GetAllStakes(new IHM2PlayerHand[]
            {
                Hand("in", 6, new DateTime(2020, 3, 1), limit: 7),
                Hand("on-from", 6, From, limit: 7),
                Hand("four", 4, new DateTime(2020, 3, 1), limit: 7),
            }).Single();

            // The stake's hands only: the game label and the table size are not asked, the
            // dates are strict, and a hand with fewer than five players does not suit the stake.
            Assert.Equal(new[] { "in" }, Numbers(HandSelector.SelectHands(false, false, true, false, From, To, "no such game", stake, 0, new IHM2PlayerHand[0])));
        }

        [Fact]
        public void GetAllStakes_GroupsHandsByLimitAndNamesThem()
        {
            // An ante of 50 cents in USD on a nine-player hand makes the stake name read "NL2 -
            // 0.5 USD Full Ring".
            var ante = Hand("x", 9, new DateTime(2020, 3, 1), limit: 2);
            ante.GameInfo.AnteInCents = 50;
            ante.Currency = "USD";
            var stakes = Stake.GetAllStakes(new IHM2PlayerHand[]
            {
                Hand("a", 6, new DateTime(2020, 3, 1), limit: 5),
                ante,
                Hand("b", 9, new DateTime(2020, 3, 2), limit: 5),
            });

            // Two limits give two stakes; hands "a" and "b" share limit 5 and merge into the plain
            // "NL5".
            Assert.Equal(new[] { "NL2 - 0.5 USD Full Ring", "NL5" }, stakes.Select(s => s.Name).ToArray());
            Assert.False(stakes[0].Is6Max);
            Assert.True(stakes[1].Is6Max);
            // The limit-5 stake holds both its hands and no hand of another limit.
            Assert.Equal(new[] { 5, 5 }, stakes[1].AllHands.Select(h => h.LimitID).ToArray());
            // GameTypeID carries the limit the stake was grouped by, 2 here.
            Assert.Equal(2, stakes[0].GameTypeID);
        }

        [Fact]
        public void LicenceGate_RefusesAndTheUnregisteredModeKeepsItsHands()
        {
            // The check runs first so that Registered reflects the gate before the assertions read
            // it.
            LicenseGate.LicenseChecker.CheckLicenseStatus();

            Assert.False(Licensing2.LicenseState.Registered);
            var hand = Hand("a", 6, new DateTime(2020, 3, 1));
            // Unregistered, a hand still passes the pro-or-trial filter, so stakes can still be
            // built from it on the next line.
            Assert.True(HandProFilter.IsSutisfiedForProOrTrial(hand));
            Assert.Single(Stake.GetAllStakes(new IHM2PlayerHand[] { hand }));
        }

        [Fact]
        public void DisplayOptions_DialogKeepsAndEditsTheRecord()
        {
            // A new record starts on all dates, and its range text says so instead of showing two
            // dates.
            var options = new FilterDialogs.DisplayOptions("Filter", true, true);
            Assert.True(options.AllDates);
            Assert.Equal("All dates", options.RangeText);

            options.PlayerName = "1 Table PLO";
            options.AllDates = false;
            options.HandCount = 250;
            options.CashGamesOnly = true;
            options.FromDate = From;
            options.ToDate = To;
            // The Shown handler runs once the modal loop is up: it sets the dialog's only spinner
            // to 500 and presses accept, so ShowDialog returns without a user.
            options.Shown += (s, e) =>
            {
                options.Controls.OfType<NumericUpDown>().Single().Value = 500;
                options.AcceptButton.PerformClick();
            };

            // The values set before showing survive the dialog, while HandCount takes the
            // spinner's 500 instead of the 250 set earlier.
            Assert.Equal(DialogResult.OK, options.ShowDialog());
            Assert.Equal("1 Table PLO", options.PlayerName);
            Assert.False(options.AllDates);
            Assert.Equal(500, options.HandCount);
            Assert.True(options.CashGamesOnly);
            Assert.Equal(From, options.FromDate);
            Assert.Equal(To, options.ToDate);
            // With dates on, RangeText joins the two short dates with " - ".
            Assert.Equal(From.ToShortDateString() + " - " + To.ToShortDateString(), options.RangeText);

            // Reset brings the record back to all dates and a hand count of 0.
            options.Reset();
            Assert.True(options.AllDates);
            Assert.Equal(0, options.HandCount);
        }

        [Fact]
        public void EncryptedStore_ReadsBackWhatItWrote()
        {
            // CipherKey is static, so the old key is kept here and put back in finally for any
            // later test that reads it.
            string key = global::Localization.Localizer.CipherKey;
            // A fresh file name per run keeps parallel or repeated runs from reading each other's
            // files.
            string path = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                global::Localization.Localizer.CipherKey = "k3y-te5t";
                // The "é" checks that non-ASCII text survives the write and the read.
                global::Localization.Localizer.WriteEncryptedFile(path, "<state><stake id=\"7\">é</stake></state>");

                // The written file must not show the plain text, so a word from the input is
                // looked for in it.
                Assert.DoesNotContain("stake", File.ReadAllText(path));
                Assert.Equal("<state><stake id=\"7\">é</stake></state>", global::Localization.Localizer.ReadEncryptedFile(path, global::Localization.Localizer.CipherKey));
                // Reading with a different key gives null rather than an exception or garbled
                // text.
                Assert.Null(global::Localization.Localizer.ReadEncryptedFile(path, "otherkey"));
            }
            finally
            {
                global::Localization.Localizer.CipherKey = key;
                File.Delete(path);
            }
        }
    }
}

namespace App.Tests
{
    /// <summary>
    /// The leak-analysis window: start behind the licence gate, its steps, navigation and the
    /// header's step state. The window reads and writes the program's settings, as the part-006
    /// tests do, so it runs with their settings folder, and alone: its charts may not be drawn
    /// beside another test's (libgdiplus), so it is in the leak steps' collection.
    /// </summary>
    [Collection("Leak steps")]
    public class LeakAnalysisWindowTests
    {
        /// <summary>
        /// Running LeakBusterTests' static constructor sets XDG_CONFIG_HOME to a temporary folder
        /// before any window reads or writes settings.
        /// </summary>
        static LeakAnalysisWindowTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(LeakBusterTests).TypeHandle);
        }

        [Fact]
        public void Window_StartsUnregisteredWithItsStepsAndMovesBetweenThem()
        {
            // The start test runs inside WithTestersDatabase so the window finds its database
            // settings in a temporary file.
            WithTestersDatabase(Window_StartsWithTheTestersDatabase);
        }

        [Fact]
        public void Window_HeaderReachesStep4AndTheRunDialogReportsUnreadableStakes()
        {
            WithTestersDatabase(() =>
            {
                using (var window = new LeakBuster2._.Mainf())
                {
                    // DoEvents lets the window's load and layout events run before the controls
                    // are inspected.
                    window.Show();
                    Application.DoEvents();

                    // The header's table size moves step 4's Hero Table; its Filter opens step 4's date filter.
                    var sizes = (ComboBox)typeof(UCHeader).GetField("tableSizeComboBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(UCHeader.Instance);
                    // Index 1 of the header's private table-size box moves step 4's view mode to
                    // index 1, and index 0 moves it back.
                    sizes.SelectedIndex = 1;
                    Assert.Equal(1, StakeReports.StakeReportPanel.Instance.ViewModeComboBox.SelectedIndex);
                    sizes.SelectedIndex = 0;
                    Assert.Equal(0, StakeReports.StakeReportPanel.Instance.ViewModeComboBox.SelectedIndex);
                    // Showing step 4 runs its first period: under the stand-in database it ends in the error report.
                    Assert.IsType<ErrorReporting.ExceptionDialog>(Assert.Single(DialogsShownBy(() => window.ShowStep(4))));
                    // The private period box is read by reflection to check that showing step 4
                    // chose its first period.
                    var periods = (ComboBox)typeof(StakeReports.StakeReportPanel).GetField("periodComboBox", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(StakeReports.StakeReportPanel.Instance);
                    Assert.Equal(0, periods.SelectedIndex);
                    Button filter = UCHeader.Instance.Controls.OfType<Button>().Single(b => b.Text == "Filter");
                    // The header's Filter click must show step 4's own date filter and no other
                    // form.
                    Assert.Equal(new Form[] { StakeReports.StakeReportPanel.DateFilter }, DialogsShownBy(filter.PerformClick));

                    // Step 3's run: the stakes stop at the hand data file's hidden name; the run dialog
                    // reports it and ends as cancelled, so the step does not go on.
                    List<Form> shown = DialogsShownBy(StatPreviewForms.ReportPanel.Instance.StartStatsLoad);
                    // The only form the run shows is the exception dialog, which DialogsShownBy
                    // has already closed.
                    Assert.IsType<ErrorReporting.ExceptionDialog>(Assert.Single(shown));
                }
            });
        }

        // Closes each modal form that an action shows but the run dialog of steps 3 and 8.
        static List<Form> DialogsShownBy(Action action)
        {
            // The predicate tells ModalFormsClosedDuring which forms to close; a FilterDialog is
            // left to run.
            return LeakStepsTests.ModalFormsClosedDuring(action, form => !(form is FilterDialogs.FilterDialog));
        }

        /// <summary>
        /// HEMConfigPathForTester is static, so it is cleared and the file deleted in finally even
        /// when run throws, leaving later tests on the normal configuration.
        /// </summary>
        static void WithTestersDatabase(Action run)
        {
            // The database settings come from a tester's file here, not from the tracker's configuration.
            string config = Path.Combine(Path.GetTempPath(), "app-tests-" + Guid.NewGuid().ToString("N") + ".xml");
            // IsDefault is set so this is the database the window picks on start; the test below
            // expects its name, "trackerdb".
            var database = new DBInfo(LeakBuster.BL.Enums.PokerSystemType.PT3) { HostName = "127.0.0.1", Port = "5432", UserId = "tracker", Pass = "tracker", Database = "trackerdb", IsDefault = true };
            using (var writer = new StreamWriter(config))
                new System.Xml.Serialization.XmlSerializer(typeof(DBInfo)).Serialize(writer, database);
            LeakBuster2._.Mainf.HEMConfigPathForTester = config;
            try
            {
                run();
            }
            finally
            {
                LeakBuster2._.Mainf.HEMConfigPathForTester = null;
                File.Delete(config);
            }
        }

        /// <summary>
        /// Runs under WithTestersDatabase: the window opens unregistered on step 1 with the file's
        /// database current.
        /// </summary>
        static void Window_StartsWithTheTestersDatabase()
        {
            using (var window = new LeakBuster2._.Mainf())
            {
                window.Show();
                Application.DoEvents();

                Assert.False(Licensing2.LicenseState.Registered);
                Assert.Equal("trackerdb", LBSettings.CurrentDB.Database);
                // Licensing2.LicenseState.aWj3STwCRJ holds the same database name once the window
                // has started.
                Assert.Equal("trackerdb", Licensing2.LicenseState.aWj3STwCRJ);
                Assert.Equal(1, window.CurrentStep);
                Assert.True(UCStep1New.Instance.Visible);
                Assert.False(UCStep7.Instance.Visible);

                // A step moves on to the one after it; a step not in the window is not shown.
                StepNavigation.NavigationService.GoToStep(6);
                Assert.Equal(7, window.CurrentStep);
                Assert.True(UCStep7.Instance.Visible);
                Assert.False(UCStep1New.Instance.Visible);
                // Step 9 is not in the window, so the current step stays 7.
                StepNavigation.NavigationService.GoToStep(9);
                Assert.Equal(7, window.CurrentStep);

                // The header's view choices are the settings' (both on by default).
                Assert.True(UCHeader.Instance.Is6Max);
                Assert.True(UCHeader.ShowBB100);

                // Marking step 4 done leaves step 5 unmarked; ClearStepMarks then clears step 4 as
                // well.
                UCHeader.Instance.UpdateStepState(false, 4, false);
                Assert.True(UCHeader.Instance.IsStepDone(4));
                Assert.False(UCHeader.Instance.IsStepDone(5));
                UCHeader.Instance.ClearStepMarks();
                Assert.False(UCHeader.Instance.IsStepDone(4));
            }
        }
    }
}
