using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using LeakBuster2._5;
using ToggleButtons;
using GradedStats;

namespace App.Lookup
{
	/// <summary>
	/// Step 2 of the leak analysis: the statistics of the chosen hands graded against the metric
	/// thresholds, the "Leak-O-Meter" gauge, the graded entries and the history of earlier runs.
	/// </summary>
	internal partial class GaugeResultPage : UserControl
	{
		// The page the window shows as step 2; StartupRunner and ReportPanel reach it here.
		internal static GaugeResultPage GridDefaults;

		// The statistics an unregistered licence still shows (set by the static constructor).
		internal static List<string> FreeStatNames;

		internal static FilterForms.FilterForm State;

		internal static StepFlags.FlagSet Flags;

		// The page's filter settings (the dialog the retry button runs).
		internal static FilterDialogs.DisplayOptions Navigator;

		internal bool IsLocked;

		internal bool IsUpdating;

		internal bool HasResults;

		internal bool IsNegative;

		internal string CurrentFilter;

		internal List<RankedPlayer> PrimaryEntries = new List<RankedPlayer>();

		internal List<RankedPlayer> SecondaryEntries = new List<RankedPlayer>();

		internal List<RankedPlayer> AllEntries = new List<RankedPlayer>();

		internal EntryCache ResultsCache;

		// The history of earlier runs, newest first.
		internal RunHistory.HistoryStore HistoryView;

		private IContainer Components;

		private Panel GaugePanel;
		private ZedGraph.ZedGraphControl GaugeChart;
		private PictureBox gaugePicture;
		private Label PercentLabel;
		private PanelEx SummaryPanel;
		private Label GradeCaptionLabel;
		private Label LeakCaptionLabel;
		private Label PointsCaptionLabel;
		private Label FirstValueLabel;
		private Label SecondValueLabel;
		private Label ThirdValueLabel;
		private Label FourthValueLabel;
		private Label HeaderLabelA;
		private Label HeaderLabelB;
		private Label HeaderLabelC;
		private PictureBox GradePicture;
		private FlowLayoutPanel ResultsPanel;
		private PanelEx DetailsPanel;
		private ToggleButton ModeToggle;
		private Button retryButton;
		private Button nextButton;
		private LinkLabel closeLink;

		public GaugeResultPage()
		{
			InitializeComponent();
			ResultsCache = new EntryCache(this);
			HistoryView = new RunHistory.HistoryStore();
			HistoryView.ResetGrid();
			GridDefaults = this;
		}

		// A statistic counts for a snapshot when the licence is registered or it is a free one.
		internal static bool IsAvailable(string name)
		{
			return Licensing2.LicenseState.Registered || FreeStatNames.Contains(name);
		}

		// One item per graded entry, most severe first; a locked entry shows no name.
		private void ShowEntries(List<RankedPlayer> entries)
		{
			ResultsPanel.Controls.Clear();
			foreach (RankedPlayer entry in entries)
			{
				Button item = new Button();
				item.AutoSize = true;
				item.Text = entry.IsLocked ? "(locked)" : entry.Metrics.StatName;
				item.ForeColor = entry.Metrics.IsLeak ? Color.DarkRed : entry.Metrics.IsPotentialLeak ? Color.DarkOrange : SystemColors.ControlText;
				RankedPlayer shown = entry;
				item.Click += (sender, e) => SelectEntry(shown, sender);
				ResultsPanel.Controls.Add(item);
			}
		}

		// Shows the advice of one entry; clicking it opens the advice's link (OnItemClick).
		private void SelectEntry(RankedPlayer entry, object sender)
		{
			if (entry.IsLocked)
			{
				DetailsPanel.Text = "";
				DetailsPanel.Tag = null;
				return;
			}
			LeakBuster.BL.ConfigSection metric = entry.Metrics;
			DetailsPanel.Text = metric.StatName + ": " + metric.CurrentValue + "  " + metric.CurrentAdvice;
			DetailsPanel.Tag = metric.ShowingAdviceHigh ? metric.AdviceHighLink : metric.ShowingAdviceLow ? metric.AdviceLowLink : null;
		}

		// Runs the analysis again with the page's filter settings (the retry button).
		private void RerunWithFilter()
		{
			if (Navigator.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			bool isSixMax = UCHeader.Instance == null || UCHeader.Instance.Is6Max;
			DisplayResults(false, Navigator.AllDates, false, isSixMax, Navigator.CashGamesOnly, Navigator.FromDate, Navigator.ToDate, Navigator.PlayerName, Navigator.HandCount, null, null, null, false);
		}

		/// <summary>
		/// The entries of the last run; Refresh shows them again.
		/// </summary>
		internal sealed class EntryCache
		{
			private readonly GaugeResultPage page;

			internal List<RankedPlayer> Entries;

			internal EntryCache(GaugeResultPage page)
			{
				this.page = page;
			}

			internal void Update(List<RankedPlayer> entries)
			{
				Entries = entries;
			}

			internal void Refresh()
			{
				if (Entries != null)
				{
					page.ShowEntries(Entries);
				}
			}
		}

		private void InitializeComponent()
		{
			this.Components = new Container();
			this.GaugePanel = new Panel();
			this.GaugeChart = new ZedGraph.ZedGraphControl();
			this.gaugePicture = new PictureBox();
			this.PercentLabel = new Label();
			this.SummaryPanel = new PanelEx();
			this.GradeCaptionLabel = new Label();
			this.LeakCaptionLabel = new Label();
			this.PointsCaptionLabel = new Label();
			this.FirstValueLabel = new Label();
			this.SecondValueLabel = new Label();
			this.ThirdValueLabel = new Label();
			this.FourthValueLabel = new Label();
			this.HeaderLabelA = new Label();
			this.HeaderLabelB = new Label();
			this.HeaderLabelC = new Label();
			this.GradePicture = new PictureBox();
			this.ResultsPanel = new FlowLayoutPanel();
			this.DetailsPanel = new PanelEx();
			this.ModeToggle = new ToggleButton();
			this.retryButton = new Button();
			this.nextButton = new Button();
			this.closeLink = new LinkLabel();
			this.SuspendLayout();
			// GaugePanel marks the gauge's place until the first result; the chart is not shown
			// itself, it draws the gauge picture (gaugePicture).
			this.GaugePanel.BorderStyle = BorderStyle.FixedSingle;
			this.GaugePanel.Location = new Point(10, 10);
			this.GaugePanel.Size = new Size(300, 200);
			this.GaugeChart.Size = new Size(300, 200);
			this.gaugePicture.Location = new Point(10, 10);
			this.gaugePicture.Size = new Size(300, 200);
			this.gaugePicture.SizeMode = PictureBoxSizeMode.Zoom;
			this.PercentLabel.AutoSize = true;
			this.PercentLabel.Location = new Point(10, 215);
			// SummaryPanel: the counts of major and minor leaks, the points and their average.
			this.SummaryPanel.Location = new Point(320, 10);
			this.SummaryPanel.Size = new Size(330, 130);
			this.SummaryPanel.Visible = false;
			this.GradeCaptionLabel.Text = "Major leaks";
			this.LeakCaptionLabel.Text = "Minor leaks";
			this.PointsCaptionLabel.Text = "Points";
			Label[] captions = new Label[] { this.GradeCaptionLabel, this.LeakCaptionLabel, this.PointsCaptionLabel };
			Label[] values = new Label[] { this.FirstValueLabel, this.SecondValueLabel, this.ThirdValueLabel, this.FourthValueLabel };
			for (int i = 0; i < values.Length; i++)
			{
				if (i < captions.Length)
				{
					captions[i].Location = new Point(5, 5 + 25 * i);
					captions[i].Size = new Size(100, 20);
					captions[i].Visible = false;
					this.SummaryPanel.Controls.Add(captions[i]);
				}
				values[i].Location = new Point(110, 5 + 25 * i);
				values[i].Size = new Size(80, 20);
				this.SummaryPanel.Controls.Add(values[i]);
			}
			this.GradePicture.Location = new Point(200, 5);
			this.GradePicture.Size = new Size(100, 100);
			this.GradePicture.SizeMode = PictureBoxSizeMode.Zoom;
			this.SummaryPanel.Controls.Add(this.GradePicture);
			// The hand total, the level and the weight of the hands.
			Label[] headers = new Label[] { this.HeaderLabelA, this.HeaderLabelB, this.HeaderLabelC };
			for (int i = 0; i < headers.Length; i++)
			{
				headers[i].Location = new Point(320 + 110 * i, 150);
				headers[i].Size = new Size(100, 30);
				headers[i].Font = new Font(this.Font.FontFamily, 21f);
			}
			this.ResultsPanel.AutoScroll = true;
			this.ResultsPanel.BorderStyle = BorderStyle.FixedSingle;
			this.ResultsPanel.Location = new Point(10, 240);
			this.ResultsPanel.Size = new Size(640, 150);
			this.ResultsPanel.Visible = false;
			this.DetailsPanel.Location = new Point(10, 395);
			this.DetailsPanel.Size = new Size(640, 40);
			this.DetailsPanel.Visible = false;
			this.DetailsPanel.Click += new EventHandler(this.OnItemClick);
			this.ModeToggle.Location = new Point(10, 440);
			this.ModeToggle.Size = new Size(100, 23);
			this.ModeToggle.Text = "Details";
			this.ModeToggle.Visible = false;
			this.retryButton.Location = new Point(470, 440);
			this.retryButton.Size = new Size(85, 23);
			this.retryButton.Text = "Run";
			this.retryButton.Click += new EventHandler(this.OnRetryClick);
			this.nextButton.Location = new Point(565, 440);
			this.nextButton.Size = new Size(85, 23);
			this.nextButton.Text = "Next";
			this.nextButton.Click += new EventHandler(this.OnNextClick);
			this.closeLink.AutoSize = true;
			this.closeLink.Location = new Point(120, 445);
			this.closeLink.Text = "Close";
			this.closeLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
			this.Controls.AddRange(new Control[] { this.gaugePicture, this.GaugePanel, this.PercentLabel, this.SummaryPanel, this.HeaderLabelA, this.HeaderLabelB, this.HeaderLabelC, this.ResultsPanel, this.DetailsPanel, this.ModeToggle, this.retryButton, this.nextButton, this.closeLink });
			this.Size = new Size(660, 470);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
