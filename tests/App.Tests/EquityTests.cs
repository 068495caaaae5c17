/*
 * Drives the equity window FrmMain and the static EquityCalculatorMain. The window tests open a
 * form, enter hands through HandEditDialog, start a run and poll the message loop until the start
 * button is enabled again. The other tests call CalculateEquity directly, with one range per
 * player and a board; they read each player's equity from the first number of that player's
 * result. Helpers find controls by name across the whole control tree, raise Click through
 * reflection, and act on a modal dialog from inside its own message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EquityStatsUi;
using HandDisplay;
using HandEditing;
using JaldaVio;
using Scoring;
using Simulator;
using Xunit;

// The windows share FrmMain.Instance and the calculator's static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Tests
{
	public class EquityTests
	{
		/// <summary>
		/// Passed as the first argument of every CalculateEquity call; any other value such as
		/// "wrong" makes the call throw.
		/// </summary>
		const string Code = "#@#%!^!@5SJKDEDFVGFBVGBVGFC%$#@#$%#$0";

		[Fact]
		public void StartShowsEachPlayersEquity()
		{
			using (FrmMain form = Open(out List<HandView> views))
			{
				Edit(views[0], "AA");
				Edit(views[1], "KK");
				Run(form);
				// Aces against kings with no board come out near 82 to 18, checked to one decimal.
				Assert.Equal(81.9, views[0].GetHand().Ratio, 1);
				Assert.Equal(18.1, views[1].GetHand().Ratio, 1);
				// The win percentage is kept apart from Ratio and comes out a little below it.
				Assert.Equal(81.7, views[0].GetHand().metrics.WinPercent, 1);
				// The panel named "#307584" appears once there is a result; the stats test clicks
				// the same panel to open EquityStatsDialog.
				Assert.True(Find<DevComponents.DotNetBar.PanelEx>(views[0], "#307584").Visible);
				// A view with no hand keeps -1, the mark for no result.
				Assert.Equal(-1d, views[2].GetHand().Ratio);
			}
		}

		[Fact]
		public void RangeAgainstRangeOnAFlop()
		{
			ScoreCalculator first = new ScoreCalculator(), second = new ScoreCalculator();
			first.Entries.AddRange(new[] { "QQ+", "AKs" });
			second.Entries.Add("JJ-99");
			// Ranges go in as the strings BuildEntryString makes from the entries; on the Jh 9d 4c
			// board the JJ-99 range holds sets, which is why it comes out ahead.
			List<double[]> r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { first.BuildEntryString(true, true), second.BuildEntryString(true, true) }, "Jh 9d 4c");
			Assert.Equal(43.134, r[0][0], 3);
			Assert.Equal(56.866, r[1][0], 3);
		}

		[Fact]
		public void RangeSplitBySlashIsRead()
		{
			// A slash joins two weighted ranges for one player; the two equities still add up to
			// 100.
			List<double[]> r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AA(100*/KK(100*", "QQ(100*" }, "");
			Assert.Equal(100d, r[0][0] + r[1][0], 6);
			Assert.True(r[0][0] > 50d);
		}

		[Fact]
		public void EditingAHandSetsItAndClearsTheResults()
		{
			using (FrmMain form = Open(out List<HandView> views))
			{
				// Set beforehand, so the assert below proves an edit resets the other hands'
				// results too.
				views[1].GetHand().Ratio = 50d;
				Edit(views[0], "ahkh");
				// Entries keep the typed text as it was, while Notation shows the cards with
				// upper-case ranks.
				Assert.Equal(new[] { "ahkh" }, views[0].GetHand().Entries);
				Assert.Equal("AhKh", views[0].GetHand().Notation);
				Assert.True(Find<PictureBox>(views[0], "#307496").Visible);
				Assert.Equal(-1d, views[1].GetHand().Ratio);
			}
		}

		[Fact]
		public void EditRefusesACardAnotherHandHolds()
		{
			using (FrmMain form = Open(out List<HandView> views))
			{
				Edit(views[0], "AhKh");
				string error = null;
				// Registered before the click, because the click opens the dialog modally and
				// returns only after it closes.
				WhenShown<HandEditDialog>(d =>
				{
					Find<TextBox>(d, "rangeBox").Text = "AhQd";
					Find<Button>(d, "okButton").PerformClick();
					// The error is read before Cancel, since the first OK leaves the dialog open
					// with the message.
					error = Find<Label>(d, "errorLabel").Text;
					Find<Button>(d, "cancelButton").PerformClick();
				});
				Click(Find<DevComponents.DotNetBar.PanelEx>(views[1], "#307810"));
				Assert.Equal("Ah is held by Player 1.", error);
				// Cancel leaves the second hand empty.
				Assert.Empty(views[1].GetHand().Entries);
			}
		}

		[Fact]
		public void StatsShowsTheEquityAgainstTheFairShare()
		{
			using (FrmMain form = Open(out List<HandView> views))
			{
				Edit(views[0], "AA");
				Edit(views[1], "KK");
				// Set by hand so the figures are fixed: with two hands the fair share is 100 / 2 =
				// 50, and 75 - 50 gives the +25 edge.
				views[0].GetHand().Ratio = 75d;
				string[] shown = null;
				WhenShown<EquityStatsDialog>(d =>
				{
					shown = new[] { "equityLabel", "fairShareLabel", "edgeLabel" }.Select(n => Find<Label>(d, n).Text).ToArray();
					d.Close();
				});
				Click(Find<DevComponents.DotNetBar.PanelEx>(views[0], "#307584"));
				Assert.Equal(new[] { "Equity: 75 %", "Fair share against 1 other hand: 50 %", "Edge over the fair share: +25 %" }, shown);
			}
		}

		[Fact]
		public void BadRangesAndAWrongProgramCode()
		{
			// An unparsable range, and a hand that holds a board card, give every player no equity.
			List<double[]> r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { "XYZ(100*", "KK(100*" }, "");
			Assert.Equal(new[] { 0d, 0d }, r.Select(x => x[0]));
			r = EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AhKh(100*", "KK(100*" }, "Ah 7c 2d");
			Assert.Equal(new[] { 0d, 0d }, r.Select(x => x[0]));
			// A wrong program code throws instead of answering zeros.
			Assert.Throws<Exception>(() => EquityCalculatorMain.CalculateEquity("wrong", new List<string> { "AA(100*", "KK(100*" }, ""));
			// A board that can't be read is no partial board.
			Assert.Throws<ArgumentException>(() => EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AA(100*", "KK(100*" }, "2c 7x"));
			// The failed run is over: a stop-and-wait returns at once.
			Assert.True(EndsWithin(EquityCalculatorMain.StopCalculationWait, 5000));
		}

		[Fact]
		public void StopAndWaitFromTheRunsOwnProgressStopsIt()
		{
			int progress = 0;
			// Asks for a stop and waits from inside the run's own progress event; the run must
			// still end within 60 seconds, not wait on itself.
			EventHandler stop = (s, e) => { progress++; EquityCalculatorMain.StopCalculationWait(); };
			EquityCalculatorMain.PartialResult += stop;
			try
			{
				Assert.True(EndsWithin(() => EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AA(100*", "KK(100*", "QQ(100*" }, ""), 60000));
			}
			finally
			{
				EquityCalculatorMain.PartialResult -= stop;
			}
			// Exactly one partial result arrives, so the run stops after the first.
			Assert.Equal(1, progress);
			// The stop is cleared when the run ends: the next run is whole.
			Assert.Equal(81.9, EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AA(100*", "KK(100*" }, "")[0][0], 1);
			// A stop asked while no run goes on leaves the next run whole.
			EquityCalculatorMain.StopCalculation();
			Assert.Equal(81.9, EquityCalculatorMain.CalculateEquity(Code, new List<string> { "AA(100*", "KK(100*" }, "")[0][0], 1);
		}

		[Fact]
		public void AnUnreadableWeightIsReportedInTheWindow()
		{
			using (FrmMain form = Open(out List<HandView> views))
			{
				// "5x" is no number, so the weight cannot be read.
				Edit(views[0], "AKs(5x*");
				Edit(views[1], "KK");
				Run(form);
				Assert.NotEqual("", Find<Label>(form, "statusLabel").Text);
				// The failed run shows a status message and leaves the hand without a result.
				Assert.Equal(-1d, views[0].GetHand().Ratio);
			}
		}

		[Fact]
		public void PartialResultsShowWhileRunningAndStopEndsTheRun()
		{
			using (FrmMain form = Open(out List<HandView> views))
			{
				Edit(views[0], "AA");
				Edit(views[1], "KK");
				Edit(views[2], "QQ");
				Button start = Find<Button>(form, "startButton");
				start.PerformClick();
				// A ratio above zero while the run goes on shows a partial result reached the
				// window.
				Assert.True(WaitFor(() => views[0].GetHand().Ratio > 0d, 20000));
				Assert.False(start.Enabled);
				Find<Button>(form, "stopButton").PerformClick();
				Assert.True(WaitFor(() => start.Enabled, 5000));
				// Even a stopped run leaves results for the three hands that add up to 100.
				Assert.Equal(100d, views.Take(3).Sum(v => v.GetHand().Ratio), 6);
			}
		}

		static FrmMain Open(out List<HandView> views)
		{
			FrmMain form = new FrmMain();
			// DoEvents lets the shown window finish creating its controls before they are
			// collected.
			form.Show();
			Application.DoEvents();
			views = All<HandView>(form).ToList();
			// The window has nine hand views; the tests use the first three.
			Assert.Equal(9, views.Count);
			return form;
		}

		static void Edit(HandView view, string text)
		{
			WhenShown<HandEditDialog>(d =>
			{
				Find<TextBox>(d, "rangeBox").Text = text;
				Find<Button>(d, "okButton").PerformClick();
			});
			// Clicking this panel opens the edit dialog that WhenShown fills in.
			Click(Find<DevComponents.DotNetBar.PanelEx>(view, "#307810"));
		}

		static void Run(FrmMain form)
		{
			Button start = Find<Button>(form, "startButton");
			start.PerformClick();
			// The start button is enabled again when the run ends, which is the finish signal
			// here.
			Assert.True(WaitFor(() => start.Enabled, 20000));
		}

		static bool EndsWithin(Action run, int milliseconds)
		{
			// A background thread does not keep the process alive if the run hangs; Join returns
			// false when the time runs out.
			Thread thread = new Thread(() => run()) { IsBackground = true };
			thread.Start();
			return thread.Join(milliseconds);
		}

		static bool WaitFor(Func<bool> done, int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			// Pumps messages between checks so events raised on this thread still run.
			while (!done() && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			// Checked once more, so a condition that became true at the deadline still counts.
			return done();
		}

		/// <summary>Acts once on the next open dialog of type T, from its own message loop.</summary>
		static void WhenShown<T>(Action<T> act) where T : Form
		{
			EventHandler idle = null;
			idle = (s, e) =>
			{
				// Only a visible dialog counts; until one appears the handler stays subscribed and
				// checks again on the next idle.
				T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (dialog == null)
					return;
				// Unsubscribed before act, so a dialog loop that goes idle again during act does
				// not run act a second time.
				Application.Idle -= idle;
				act(dialog);
			};
			Application.Idle += idle;
		}

		static void Click(Control control)
		{
			// OnClick is protected, and panels have no PerformClick, so it is called through
			// reflection to raise the Click event.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		static IEnumerable<T> All<T>(Control root) where T : Control
		{
			// Walks depth first, yielding each control before the ones inside it.
			foreach (Control c in root.Controls)
			{
				if (c is T t)
					yield return t;
				foreach (T inner in All<T>(c))
					yield return inner;
			}
		}

		static T Find<T>(Control root, string name) where T : Control
		{
			// Single throws when no control or more than one control of type T has that name.
			return All<T>(root).Single(c => c.Name == name);
		}
	}
}
