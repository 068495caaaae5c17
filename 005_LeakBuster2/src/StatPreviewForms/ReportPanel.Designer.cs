using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using FilterDialogs;
using LeakBuster.BL;
using GradedStats;

namespace StatPreviewForms
{
	/// <summary>
	/// Step 3 of the leak analysis: the report card of the player's statistics in six style
	/// groups, graded against the metric thresholds, with the advice of the chosen entry.
	/// </summary>
	internal partial class ReportPanel : UserControl
	{
		// The panel the window shows as step 3; StartupRunner reaches it here.
		internal static ReportPanel Instance;

		// The style each group of entries belongs to, in group order (the metric-key suffixes).
		internal static string[] CategoryNames = new string[] { "_Patient", "_TAG", "_LAP", "_Aggro", "_LAG", "_Maniac" };

		// The filter settings of a run, edited through FilterDialog.
		internal DisplayOptions Filters;

		private FilterDialog FilterDialog;

		private ReportOptions.ReportOptionsDialog OptionsDialog;

		// The history of earlier runs, newest first.
		internal RunHistory.HistoryStore HistoryView;

		private bool isBusy;

		private bool isReadOnly;

		private bool showExtended;

		private string currentTitle;

		// The thresholds of the entry shown last.
		private ConfigSection lastShownMetrics;

		private IContainer components;

		private GroupPanel mainGroup;
		private ComboBox periodComboBox;
		private FlowLayoutPanel resultsPanel;
		private Label infoLabelOne;
		private Label infoLabelTwo;
		private Label infoLabelThree;
		private Label averageLabel;
		private Label percentLabel;
		private Label profitLabel;
		private Label handCountLabel;
		private Label primaryCaption;
		private Label secondaryCaption;
		private Label secondaryLabel;
		private Label summaryLabel;
		private PictureBox gradePicture;
		private Label headerBar;
		private Label nextArrow;
		private PanelEx overviewPanel;
		private PanelEx secondaryPanel;
		private Panel DetailsPanel;
		private ListBox itemsList;
		private Button refreshButton;
		private Button optionsButton;
		private Button runButton;
		private LinkLabel noticeLink;

		public ReportPanel()
		{
			InitializeComponent();
			Filters = new DisplayOptions(true, true, true);
			FilterDialog = new FilterDialog(Filters);
			OptionsDialog = new ReportOptions.ReportOptionsDialog(true, false, true);
			HistoryView = new RunHistory.HistoryStore();
			HistoryView.ResetGrid();
			Instance = this;
		}

		// One item per entry of the chosen group, most severe first; a locked entry shows no name.
		private void ShowEntries(List<RankedPlayer> players)
		{
			resultsPanel.Controls.Clear();
			foreach (RankedPlayer player in players)
			{
				Button item = new Button();
				item.AutoSize = true;
				item.Text = player.IsLocked ? "(locked)" : player.Metrics.StatName;
				item.ForeColor = player.Metrics.IsLeak ? Color.DarkRed : player.Metrics.IsPotentialLeak ? Color.DarkOrange : SystemColors.ControlText;
				RankedPlayer shown = player;
				item.Click += (sender, e) => SelectEntry(shown, sender);
				resultsPanel.Controls.Add(item);
			}
		}

		// Shows the advice of one entry; a locked entry shows none.
		private void SelectEntry(RankedPlayer player, object sender)
		{
			if (player.IsLocked)
			{
				ClearDisplay();
				return;
			}
			ShowEntry(player.Metrics);
		}

		private void ShowHandCount(int hands)
		{
			secondaryLabel.Text = hands + " hands";
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.mainGroup = new GroupPanel();
			this.periodComboBox = new ComboBox();
			this.resultsPanel = new FlowLayoutPanel();
			this.infoLabelOne = new Label();
			this.infoLabelTwo = new Label();
			this.infoLabelThree = new Label();
			this.averageLabel = new Label();
			this.percentLabel = new Label();
			this.profitLabel = new Label();
			this.handCountLabel = new Label();
			this.primaryCaption = new Label();
			this.secondaryCaption = new Label();
			this.secondaryLabel = new Label();
			this.summaryLabel = new Label();
			this.gradePicture = new PictureBox();
			this.headerBar = new Label();
			this.nextArrow = new Label();
			this.overviewPanel = new PanelEx();
			this.secondaryPanel = new PanelEx();
			this.DetailsPanel = new Panel();
			this.itemsList = new ListBox();
			this.refreshButton = new Button();
			this.optionsButton = new Button();
			this.runButton = new Button();
			this.noticeLink = new LinkLabel();
			this.SuspendLayout();
			// The figures of a run: leak counts, points, their average, VPIP, profit and hands.
			Label[] figures = new Label[] { this.infoLabelOne, this.infoLabelTwo, this.infoLabelThree, this.averageLabel, this.percentLabel, this.profitLabel, this.handCountLabel, this.secondaryLabel };
			for (int i = 0; i < figures.Length; i++)
			{
				figures[i].Location = new Point(10 + 80 * i, 10);
				figures[i].Size = new Size(75, 20);
			}
			this.primaryCaption.AutoSize = true;
			this.primaryCaption.Location = new Point(10, 35);
			this.primaryCaption.Text = "Leaks";
			this.primaryCaption.Visible = false;
			this.secondaryCaption.AutoSize = true;
			this.secondaryCaption.Location = new Point(170, 35);
			this.secondaryCaption.Text = "Points";
			this.secondaryCaption.Visible = false;
			this.secondaryLabel.Visible = false;
			this.gradePicture.Location = new Point(560, 35);
			this.gradePicture.Size = new Size(80, 80);
			this.gradePicture.SizeMode = PictureBoxSizeMode.Zoom;
			this.periodComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.periodComboBox.Location = new Point(10, 60);
			this.periodComboBox.Size = new Size(200, 21);
			this.resultsPanel.AutoScroll = true;
			this.resultsPanel.BorderStyle = BorderStyle.FixedSingle;
			this.resultsPanel.Location = new Point(10, 90);
			this.resultsPanel.Size = new Size(540, 120);
			// mainGroup: the advice of the chosen entry, with its link panels.
			this.mainGroup.Location = new Point(10, 215);
			this.mainGroup.Size = new Size(630, 170);
			this.mainGroup.Text = "Advice";
			this.summaryLabel.Location = new Point(10, 20);
			this.summaryLabel.Size = new Size(610, 40);
			this.headerBar.Location = new Point(10, 88);
			this.headerBar.Size = new Size(20, 20);
			this.headerBar.Text = ">";
			this.headerBar.Visible = false;
			this.nextArrow.Location = new Point(600, 88);
			this.nextArrow.Size = new Size(20, 20);
			this.nextArrow.Text = "<";
			this.nextArrow.Visible = false;
			this.overviewPanel.Location = new Point(196, 88);
			this.overviewPanel.Size = new Size(238, 30);
			this.overviewPanel.Visible = false;
			this.overviewPanel.Click += new EventHandler(this.OnPanelClick);
			this.secondaryPanel.Location = new Point(196, 124);
			this.secondaryPanel.Size = new Size(238, 30);
			this.secondaryPanel.Visible = false;
			this.secondaryPanel.Click += new EventHandler(this.OnPanelClick);
			this.mainGroup.Controls.AddRange(new Control[] { this.summaryLabel, this.headerBar, this.nextArrow, this.overviewPanel, this.secondaryPanel });
			// DetailsPanel: the filters behind the chosen entry; choosing one runs it.
			this.DetailsPanel.Location = new Point(10, 390);
			this.DetailsPanel.Size = new Size(630, 70);
			this.DetailsPanel.Visible = false;
			this.itemsList.Dock = DockStyle.Fill;
			this.itemsList.SelectedIndexChanged += new EventHandler(this.OnStepSelected);
			this.DetailsPanel.Controls.Add(this.itemsList);
			this.refreshButton.Location = new Point(220, 59);
			this.refreshButton.Size = new Size(85, 23);
			this.refreshButton.Text = "Run";
			this.refreshButton.Click += new EventHandler(this.OnRefreshClick);
			this.optionsButton.Location = new Point(310, 59);
			this.optionsButton.Size = new Size(85, 23);
			this.optionsButton.Text = "Options";
			this.optionsButton.Click += new EventHandler(this.OnOptionsClick);
			this.runButton.Location = new Point(555, 465);
			this.runButton.Size = new Size(85, 23);
			this.runButton.Text = "Next";
			this.runButton.Click += new EventHandler(this.OnRunClick);
			this.noticeLink.AutoSize = true;
			this.noticeLink.Location = new Point(10, 470);
			this.noticeLink.Text = "Close";
			this.noticeLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnNoticeLinkClicked);
			this.Controls.AddRange(figures);
			this.Controls.AddRange(new Control[] { this.primaryCaption, this.secondaryCaption, this.gradePicture, this.periodComboBox, this.resultsPanel, this.mainGroup, this.DetailsPanel, this.refreshButton, this.optionsButton, this.runButton, this.noticeLink });
			this.Size = new Size(650, 495);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
