using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using HandDisplay;
using Scoring;
using Simulator;

namespace JaldaVio
{
    /// <summary>
    /// The program's main window: the equity calculator with one hand panel per player, the board,
    /// and Start/Stop.
    /// </summary>
    public partial class FrmMain : FrmDPI
    {
        /// <summary>The running main window, reached by the hand panels.</summary>
        internal static FrmMain Instance;

        /// <summary>The program code the calculator checks.</summary>
        private const string ProgramCode = "#@#%!^!@5SJKDEDFVGFBVGBVGFC%$#@#$%#$0";

        private const int Players = 9;

        private readonly List<HandView> views = new List<HandView>();
        private Thread calculation;

        private MenuStrip menuStrip;
        private Panel topPanel;
        private Label boardLabel;
        private TextBox boardBox;
        private Button startButton;
        private Button stopButton;
        private Label statusLabel;
        private FlowLayoutPanel playersPanel;

        public FrmMain()
        {
            // This is set before the controls are built, so the hand panels created below can
            // reach it.
            Instance = this;
            InitializeComponent();
            for (int i = 1; i <= Players; i++)
            {
                HandView view = new HandView("Player " + i);
                view.Margin = new Padding(3);
                this.views.Add(view);
                this.playersPanel.Controls.Add(view);
            }
            InitializeViews();
        }

        /// <summary>
        /// A new list of the hands of the players that hold a hand or range.
        /// </summary>
        internal List<ScoreCalculator> GetActiveHands()
        {
            // Each call returns a new list, so callers may sort or cut it without touching the
            // views.
            List<ScoreCalculator> hands = new List<ScoreCalculator>();
            foreach (HandView view in this.views)
            {
                if (view.GetHand().Entries.Count > 0)
                {
                    hands.Add(view.GetHand());
                }
            }
            return hands;
        }

        /// <summary>
        /// Clears the earlier results; with false the hands are cleared too.
        /// </summary>
        internal void ResetHands(bool resultsOnly)
        {
            foreach (HandView view in this.views)
            {
                // A Ratio of -1 marks "no result", and ShowChart skips such hands.
                view.GetHand().Ratio = -1d;
                view.ResetHand(resultsOnly);
                if (resultsOnly)
                {
                    view.RefreshView();
                }
            }
            this.statusLabel.Text = "";
        }

        private void StartButton_Click(object sender, EventArgs e)
        {
            ResetHands(true);
            List<string> ranges = new List<string>();
            foreach (HandView view in this.views)
            {
                // Every view adds a range, even an empty one, so results[i] in ShowResults belongs
                // to views[i].
                ranges.Add(view.GetHand().BuildEntryString(true, true));
            }
            // The board is read here on the UI thread because the worker must not touch controls.
            string board = this.boardBox.Text;
            SetRunning(true);
            // The handler is added for each run and removed in ShowResults, so progress reaches
            // only one handler.
            EquityCalculatorMain.PartialResult += OnPartialResult;
            this.calculation = new Thread(() =>
            {
                List<double[]> results = null;
                Exception error = null;
                try
                {
                    results = EquityCalculatorMain.CalculateEquity(ProgramCode, ranges, board);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                // The worker never touches the form itself; the results and any error go back to
                // the UI thread.
                BeginInvoke(new Action(() => ShowResults(results, error)));
            });
            // A background thread does not keep the process alive after the window closes.
            this.calculation.IsBackground = true;
            this.calculation.Start();
        }

        private void StopButton_Click(object sender, EventArgs e)
        {
            EquityCalculatorMain.StopCalculation();
        }

        /// <summary>
        /// Progress of a calculation: the equities so far of the players holding a range, in order.
        /// </summary>
        private void OnPartialResult(object sender, EventArgs e)
        {
            // This event runs on the calculator's thread, and its sender is the list of equities.
            List<double> equities = (List<double>)sender;
            BeginInvoke(new Action(() =>
            {
                int i = 0;
                foreach (HandView view in this.views)
                {
                    // Equities are listed only for players holding a range, so i moves on only for
                    // those views.
                    if (view.GetHand().Entries.Count > 0 && i < equities.Count)
                    {
                        view.GetHand().Ratio = equities[i++];
                        view.UpdateProgress();
                    }
                }
            }));
        }

        private void ShowResults(List<double[]> results, Exception error)
        {
            EquityCalculatorMain.PartialResult -= OnPartialResult;
            SetRunning(false);
            if (error != null)
            {
                // Clears the partial equities that were shown during the run.
                ResetHands(true);
                this.statusLabel.Text = error.Message;
                return;
            }
            for (int i = 0; i < this.views.Count; i++)
            {
                ScoreCalculator hand = this.views[i].GetHand();
                if (hand.Entries.Count == 0)
                {
                    continue;
                }
                hand.Ratio = results[i][0];
                hand.metrics.EquityPercent = results[i][0];
                hand.metrics.WinPercent = results[i][1];
                hand.metrics.TiePercent = results[i][2];
                // Lose is what remains: a win of 40 and a tie of 5 give 55.
                hand.metrics.LosePercent = 100d - results[i][1] - results[i][2];
                this.views[i].UpdateProgress();
                this.views[i].SetStatsVisible(true);
            }
            ShowChart();
        }

        private void SetRunning(bool running)
        {
            // Hands and board are locked while running so they cannot drift from what the worker
            // was given.
            this.startButton.Enabled = !running;
            this.stopButton.Enabled = running;
            this.boardBox.ReadOnly = running;
            foreach (HandView view in this.views)
            {
                view.SetEditable(!running);
            }
            this.statusLabel.Text = running ? "Calculating..." : "";
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.calculation != null && this.calculation.IsAlive)
            {
                EquityCalculatorMain.StopCalculationWait();
                // Waits for the worker to end, so its last BeginInvoke happens while the window
                // still exists.
                this.calculation.Join();
            }
        }

        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.topPanel = new Panel();
            this.boardLabel = new Label();
            this.boardBox = new TextBox();
            this.startButton = new Button();
            this.stopButton = new Button();
            this.statusLabel = new Label();
            this.playersPanel = new FlowLayoutPanel();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Location = new Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Items.Add(new ToolStripMenuItem("Leak analysis", null, (sender, e) => new LeakBuster2._.Mainf().Show()));
            this.menuStrip.Items.Add(new ToolStripMenuItem("Coaches", null, (sender, e) => NordeVio.CoachesModule.CoachesMainForm.ShowWindow()));
            this.menuStrip.Size = new Size(760, 24);
            // 
            // topPanel
            // 
            this.topPanel.Controls.Add(this.boardLabel);
            this.topPanel.Controls.Add(this.boardBox);
            this.topPanel.Controls.Add(this.startButton);
            this.topPanel.Controls.Add(this.stopButton);
            this.topPanel.Controls.Add(this.statusLabel);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new Size(760, 40);
            // 
            // boardLabel
            // 
            this.boardLabel.Location = new Point(8, 12);
            this.boardLabel.Name = "boardLabel";
            this.boardLabel.Size = new Size(45, 18);
            this.boardLabel.Text = "Board:";
            // 
            // boardBox
            // 
            this.boardBox.Location = new Point(56, 9);
            this.boardBox.Name = "boardBox";
            this.boardBox.Size = new Size(150, 20);
            // 
            // startButton
            // 
            this.startButton.Image = global::JaldaVio.Properties.Resources.start;
            this.startButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.startButton.Location = new Point(220, 7);
            this.startButton.Name = "startButton";
            this.startButton.Size = new Size(80, 25);
            this.startButton.Text = "Start";
            this.startButton.Click += new EventHandler(this.StartButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.Enabled = false;
            this.stopButton.Image = global::JaldaVio.Properties.Resources.stop;
            this.stopButton.ImageAlign = ContentAlignment.MiddleLeft;
            this.stopButton.Location = new Point(306, 7);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new Size(80, 25);
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new EventHandler(this.StopButton_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new Point(400, 12);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(350, 18);
            // 
            // playersPanel
            // 
            this.playersPanel.AutoScroll = true;
            this.playersPanel.Dock = DockStyle.Fill;
            this.playersPanel.Name = "playersPanel";
            this.playersPanel.Padding = new Padding(5);
            // 
            // FrmMain
            // 
            this.ClientSize = new Size(760, 560);
            this.Controls.Add(this.playersPanel);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "FrmMain";
            this.Text = "Equity calculator";
            this.FormClosing += new FormClosingEventHandler(this.FrmMain_FormClosing);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
