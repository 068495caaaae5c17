/*
 * Tests for the two-card hand set (KeyTable), the card codec's bit mask, the tagged-text, RTF and
 * HTML exports of a hand history, and the main window's chart views and error dialog. The Windows
 * collection runs its classes one at a time because they share Application.OpenForms and the
 * Application.Idle event. The WhenShown helper hooks Idle so that a modal dialog opened inside an
 * action can be read and closed from that dialog's own message loop. Private fields and handlers
 * of the main window and select panel are reached by reflection, so renaming them breaks these
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BitSets;
using Xunit;
using Codec = HandCells.CellCodec;

namespace App.Tests
{
    public class KeyTableTests
    {
        /// <summary>
        /// Turns a class name into its integer cell index, which indexes CellMasks and is compared
        /// with Codec.GetIndex.
        /// </summary>
        private static int Cell(string name) => (int)KeyTable.ParseScript(name);

        [Fact]
        public void ClassNamesMapToTheirHands()
        {
            // There are 169 classes: 13 pairs plus 78 suited and 78 offsuit. A suited cell holds 4
            // combos, one per suit. An offsuit cell holds 4 × 3 = 12 combos. A pair holds C(4,2) =
            // 6 combos, which is what the 7c7d decomposition length checks.
            Assert.Equal(169, KeyTable.ScriptNames.Length);
            Assert.Equal(4, KeyTable.CellMasks[Cell("aks")].Length);
            Assert.Equal(12, KeyTable.CellMasks[Cell("AKo")].Length);
            Assert.Equal(6, KeyTable.GetDecompositionLength(Codec.ParseCardMask("7c7d")));
            // The cards come in low-first order, yet they must resolve to the AKs cell. Single()
            // also requires that exactly one hand was parsed.
            KeyTable single = KeyTable.ParseSingle("KhAh");
            Assert.Equal(Cell("AKs"), (int)Codec.GetIndex(single.Single()));
            Assert.Equal(KeyTable.GeneralCategory.Offsuit, KeyTable.GetCategory(Codec.ParseCardMask("2c7d")));
            // "22" to "55" is one closed run of cells, whichever end comes first.
            Assert.Equal(24, KeyTable.BetweenCells(KeyTable.ParseScript("55"), KeyTable.ParseScript("22")).Count());
            // Four pair cells of six combos give the 24 above. Keeping one hand per cell collapses
            // the 1326-hand universe to the 169 classes.
            Assert.Equal(169, KeyTable.DeduplicateByBucket(KeyTable.GetUniverse()).Count());
        }

        [Fact]
        public void NotationThroughTheAliasTableStopsAtItsHiddenStrings()
        {
            // A one-character text yields -1. The two- and three-character notations end in
            // KeyNotFoundException from the alias lookup.
            Assert.Equal(-1, KeyTable.ComputeIndex("A"));
            Assert.Throws<KeyNotFoundException>(() => KeyTable.ComputeIndex("AK"));
            Assert.Throws<KeyNotFoundException>(() => KeyTable.ParseCell("AK*"));
        }

        [Fact]
        public void SetOperatorsCombineHands()
        {
            // Pairs number 13 × 6 = 78. Hands with both cards hearts number C(13,2) = 78. No pair
            // can hold two hearts, so the intersection is empty and the union is 156.
            KeyTable pairs = KeyTable.GetPairs(), hearts = KeyTable.GetHearts();
            Assert.Equal(1326, KeyTable.GetUniverse().Count());
            Assert.Equal(78, pairs.Count());
            Assert.Empty(pairs & hearts);
            Assert.Equal(156, (pairs | hearts).Count());
            // The complement is taken within the 1326-hand universe, leaving 1248.
            Assert.Equal(1326 - 78, (!pairs).Count());
            // Subtracting a card removes every hand that holds it: the three AA hands with Ah.
            Assert.Equal(75, (pairs - Codec.ParseCardMask("Ah")).Count());
            // Equality goes by the hands held, not their order, so a reversed copy compares equal.
            Assert.True(pairs == new KeyTable(pairs.Reverse().ToArray()));
            Assert.True(pairs != hearts);
            // With both cards required and nothing excluded, only AhKh itself qualifies.
            Assert.Equal(new[] { Codec.ParseCardMask("AhKh") }, KeyTable.FirstOfEachCell(Codec.ParseCardMask("AhKh"), 0).ToArray());
            // Suited cells with the Ah and without the Kh: AQs down to A2s.
            Assert.Equal(11, KeyTable.FirstOfEachCell(Codec.ParseCardMask("Ah"), Codec.ParseCardMask("Kh")).Count(h => KeyTable.GetCategory(h) == KeyTable.GeneralCategory.Suited));
        }
    }

    public class CardCodecTests
    {
        [Fact]
        public void CardRoundTripsThroughItsMask()
        {
            // The asserts check the card's exact bit in the 64-bit mask, so any change to the bit
            // layout breaks them.
            var card = new CardCodec.CardSet();
            card.SetCard("Ah");
            Assert.Equal(1L << 44, card.CardMask);
            // The rank and suit characters are hidden strings: "4d" comes back as rank 2 and suit 1 of them.
            card.SetCard("4d");
            Assert.Equal(1L << 18, card.CardMask);
            // Describe must give the rank character, then the suit character, then a fixed
            // trailing string from the same table.
            Assert.Equal("" + StringTable.YRbBRh3si7(72)[2] + StringTable.YRbBRh3si7(60)[1] + StringTable.YRbBRh3si7(52), card.Describe());
        }
    }

    /// <summary>Tests that open windows or controls run apart from the other tests' windows.</summary>
    [CollectionDefinition("Windows", DisableParallelization = true)]
    public class WindowsCollection
    {
    }

    [Collection("Windows")]
    public class HandExportTests
    {
        /// <summary>
        /// Shared with MainWindowViewsTests. The big blind is $1, so dollar amounts read directly
        /// as big blinds, for example a 100 stack.
        /// </summary>
        internal const string Hand = @"PokerStars Hand #1001: Hold'em No Limit ($0.50/$1.00 USD) - 2017/01/01 12:00:00 ET
Table 'Alpha' 6-max Seat #1 is the button
Seat 1: Alice ($100 in chips)
Seat 2: Bob ($100 in chips)
Seat 3: Hero ($39 in chips)
Bob: posts small blind $0.50
Hero: posts big blind $1
*** HOLE CARDS ***
Dealt to Hero [Ah Kd]
Alice: raises $2 to $3
Bob: folds
Hero: calls $2
*** FLOP *** [2c 7d Jh]
Hero: checks
Alice: bets $5
Hero: raises $31 to $36 and is all-in
Alice: calls $31
*** TURN *** [2c 7d Jh] [Qs]
*** RIVER *** [2c 7d Jh Qs] [3c]
*** SHOW DOWN ***
Hero: shows [Ah Kd] (high card Ace)
Alice: shows [Jc Jd] (three of a kind, Jacks)
Alice collected $80.50 from pot
*** SUMMARY ***
Total pot $80.50 | Rake $0
Board [2c 7d Jh Qs 3c]";

        [Fact]
        public void KnownHandExportsToTaggedTextAndRtf()
        {
            // FormatHand wraps names, cards, suits and big-blind amounts in tags, with one tagged
            // block per street.
            string text = HandHistoryExport.HandReportExporter.FormatHand(Hand);
            Assert.Contains("<name>PokerStars Hand #1001</name>", text);
            Assert.Contains("<highlight>Alice: <bb>100</bb></highlight>", text);
            Assert.Contains("Hand: <card>A<suit>h</suit></card> <card>K<suit>d</suit></card>", text);
            Assert.Contains("<street1><name>Flop: </name> - Bet 5 BB, then <card>2<suit>c</suit></card> <card>7<suit>d</suit></card> <card>J<suit>h</suit></card>" + Environment.NewLine, text);
            Assert.Contains("<street2><name>Turn: </name> - Bet 77 BB", text);
            Assert.Contains("<street3><name>River: </name> - Bet 77 BB", text);
            Assert.Contains("<card>3<suit>c</suit></card>" + Environment.NewLine, text);
            // The action labels are hidden strings; the hero's name is not shown.
            Assert.Contains("Player name unknown: " + StringTable.YRbBRh3si7(264132) + " 36 (allin), <winner>Alice: " + StringTable.YRbBRh3si7(264098) + " 31</winner>", text);
            Assert.Contains("Alice: (Showdown) <card>J<suit>c</suit></card> <card>J<suit>d</suit></card>", text);
            Assert.EndsWith("Alice wins: <bb>80.5</bb>", text);
            foreach (string tag in new[] { "card", "bb", "suit", "winner", "name" })
            {
                // Every opening tag must have a matching closing tag. Splitting on each gives one
                // more piece than there are tags, so equal piece counts mean equal tag counts.
                Assert.Equal(text.Split(new[] { "<" + tag + ">" }, StringSplitOptions.None).Length, text.Split(new[] { "</" + tag + ">" }, StringSplitOptions.None).Length);
            }

            // A unique file name keeps repeated runs from reading a stale file.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".rtf");
            // The list holds one note per street, where null means no note, so the flop note sits
            // at index 1.
            Assert.True(HandHistoryExport.HandReportExporter.SaveHandToRtf(Hand, new List<string> { null, "flop note", null, null }, file));
            string rtf = System.IO.File.ReadAllText(file);
            Assert.StartsWith(@"{\rtf1", rtf);
            // The suit letters are red (colour 1 of the table).
            Assert.Contains(@"\red255\green0\blue0;", rtf);
            // The optional space allows RTF to separate the control word from the suit letter or
            // not.
            Assert.Matches(@"A\\cf1 ?h\\cf0", rtf);
            using (var box = new RichTextBox())
            {
                // The loaded plain text collapses each card tag to rank plus suit, with no suit
                // tags or embedded picture left over.
                box.LoadFile(file);
                Assert.StartsWith("Open Card Free EV Calc", box.Text);
                Assert.Contains("Hand: <card>Ah</card> <card>Kd</card>", box.Text);
                Assert.Contains("<street_comments>flop note", box.Text);
                Assert.DoesNotContain("suit>", box.Text);
                Assert.DoesNotContain("pict", box.Text);
            }
            System.IO.File.Delete(file);
        }

        [Fact]
        public void HandWithoutTheHerosCardsGivesNoReport()
        {
            // Without the hero's hole cards, FormatHand throws. SaveHandToRtf instead reports the
            // same failure as false.
            string noHero = Hand.Replace("Dealt to Hero [Ah Kd]", "");
            Assert.Throws<FormatException>(() => HandHistoryExport.HandReportExporter.FormatHand(noHero));
            Assert.False(HandHistoryExport.HandReportExporter.SaveHandToRtf(noHero, null, System.IO.Path.GetTempFileName()));
        }
    }

    [Collection("Windows")]
    public class MainWindowViewsTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Reads a private instance field by name, which lets the tests reach the window's views,
        /// panel and chart.
        /// </summary>
        private static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, Private).GetValue(owner);

        /// <summary>Runs the action; the first visible window of type T is read and closed.</summary>
        private static string WhenShown<T>(Action action, Func<T, string> read) where T : Form
        {
            string seen = null;
            // A modal dialog runs its own loop, so Idle still fires while action() is blocked. The
            // null check on seen makes read run only once.
            EventHandler onIdle = (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null && seen == null)
                {
                    seen = read(form);
                    form.Close();
                }
            };
            Application.Idle += onIdle;
            try
            {
                action();
            }
            finally
            {
                // The handler is removed even if action throws, so later tests are not affected.
                // The result stays null if no visible form of type T appeared.
                Application.Idle -= onIdle;
            }
            return seen;
        }

        [Fact]
        public void ChosenViewChartsEachPlayersFigure()
        {
            using (var main = new JaldaVio.FrmMain())
            {
                main.Show();
                var views = Field<List<HandDisplay.HandView>>(main, "views");
                string[] hands = { "AsAh", "KsKh", "QsQh" };
                for (int i = 0; i < hands.Length; i++)
                {
                    // Gives each of the first three views one hand, so three players feed the
                    // equity run on the three-card board.
                    views[i].GetHand().Entries.Add(hands[i]);
                }
                List<double[]> results = Simulator.EquityCalculatorMain.CalculateEquity("#@#%!^!@5SJKDEDFVGFBVGBVGFC%$#@#$%#$0", views.ConvertAll(v => v.GetHand().BuildEntryString(true, true)), "2c7d9h");
                // Calls the private ShowResults with the results and null as its second argument,
                // as the window itself would after a run.
                typeof(JaldaVio.FrmMain).GetMethod("ShowResults", Private).Invoke(main, new object[] { results, null });

                var panel = Field<Selection.PlayerSelectPanel>(main, "selectPanel");
                var chart = Field<Charting.BarChartControl>(main, "chart");
                ZedGraph.GraphPane pane = chart.Controls.OfType<ZedGraph.ZedGraphControl>().Single().GraphPane;
                MethodInfo click = typeof(Selection.PlayerSelectPanel).GetMethod("OnClicked", Private);
                // Simulates a left click on the named label by invoking the panel's private click
                // handler with that label as sender.
                Action<string> choose = label => click.Invoke(panel, new object[] { Field<Label>(panel, label), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                // Reads the Y values of the first curve's points, which are the bar heights.
                Func<double[]> bars = () => Enumerable.Range(0, pane.CurveList[0].Points.Count).Select(i => pane.CurveList[0].Points[i].Y).ToArray();

                choose("lblNet");
                Assert.True(chart.Visible);
                Assert.Equal(new[] { "Player 1", "Player 2", "Player 3" }, pane.XAxis.Scale.TextLabels);
                // The net view charts each player's first result column, rounded to a whole
                // number.
                Assert.Equal(results.Take(3).Select(r => Math.Round(r[0])).ToArray(), bars());
                Assert.Equal(System.Drawing.Color.DarkRed, Field<Label>(panel, "lblNet").BackColor);

                // "Equity spread" asks for N and shows the best N equities.
                string asked = WhenShown<BestEquityPicker.ValuePickerDialog>(() => choose("Risk"), dialog =>
                {
                    // Choosing 2 and OK makes the chart keep the top two players. This also yields
                    // two graph objects and a caption naming the count.
                    dialog.EqCountToShow = 2;
                    dialog.DialogResult = DialogResult.OK;
                    return dialog.Text;
                });
                Assert.NotNull(asked);
                Assert.Equal(new[] { "Player 1", "Player 2" }, pane.XAxis.Scale.TextLabels);
                Assert.Equal(2, pane.GraphObjList.Count);
                Assert.Equal("View best 2 equities", Field<Label>(panel, "Risk").Text);
                // Choosing another view returns the previously marked label to black.
                Assert.Equal(System.Drawing.Color.Black, Field<Label>(panel, "lblNet").BackColor);

                // No code computes the risks: the chart stays empty, and the best-N caption is reset.
                choose("lblLc");
                Assert.Empty(bars());
                Assert.Equal("Equity spread", Field<Label>(panel, "Risk").Text);
            }
        }

        [Fact]
        public void ExportEntryWritesRtfAndHtmlOfTheHand()
        {
            string rtf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".rtf");
            string html = System.IO.Path.ChangeExtension(rtf, ".html");
            using (var main = new JaldaVio.FrmMain())
            {
                // Writes the RTF to the given path, the HTML beside it with an .html extension,
                // and opens a window titled with the hand id.
                main.ExportHandHistory(HandExportTests.Hand, rtf);
                Form actions = Application.OpenForms.Cast<Form>().Single(f => f.Text == "PokerStars Hand #1001");
                // One line per seat and per action.
                Assert.Equal(3 + 9, actions.Controls[0].Controls.OfType<Views.PlayerPanel>().Count());
                actions.Close();
            }
            using (var box = new RichTextBox())
            {
                box.LoadFile(rtf);
                Assert.Contains("Hand: <card>Ah</card> <card>Kd</card>", box.Text);
            }
            string page = System.IO.File.ReadAllText(html);
            Assert.Contains("<title>PokerStars Hand #1001</title>", page);
            Assert.Contains("<td style=\"width:110px\">Alice</td><td style=\"width:50px;\">100%</td><td style=\"width:50px;\">100%</td><td style=\"width:50px;\">0%</td><td style=\"width:50px;\">0%</td>", page);
            Assert.Contains("<td style=\"width:110px\">Hero</td><td style=\"width:50px;\">0%</td><td style=\"width:50px;\">0%</td><td style=\"width:50px;\">0%</td><td style=\"width:50px;\">100%</td>", page);
            Assert.Contains("<td style=\"width:110px\">Bob</td>", page);
            // Line endings are normalised before the check, so the file's CRLF endings compare
            // equal on any platform.
            Assert.EndsWith("</tbody></table><br />" + Environment.NewLine + "</body>" + Environment.NewLine + "</html>" + Environment.NewLine, page.Replace("\r\n", Environment.NewLine));
            System.IO.File.Delete(rtf);
            System.IO.File.Delete(html);
        }

        [Fact]
        public void ErrorInTheWindowShowsTheErrorDialog()
        {
            using (var main = new JaldaVio.FrmMain())
            {
                // Text that is not a hand makes the window show its exception dialog rather than
                // throw. The dialog's detail text must also appear in ErrorLog.TempList.
                string shown = WhenShown<ErrorReporting.ExceptionDialog>(() => main.ExportHandHistory("no hand here", System.IO.Path.GetTempFileName()), dialog => dialog.Controls["txtExceptionDetail"].Text);
                Assert.Contains("no hand history", shown);
                Assert.Contains(shown, ErrorLog.TempList);
            }
        }
    }
}
