using System;
using System.Drawing;
using System.Windows.Forms;
using StepNavigation;
using LeakBuster.BL;

namespace LeakBuster2._5
{
    /// <summary>
    /// The step header of the leak-analysis window: one button per step (a step with a saved result
    /// is marked), the table size and the bb/100-or-money choice the steps read, the progress text of
    /// a complete analysis, and the licence state. The table size and the bb/100 choice are the
    /// program settings' GameType6Max and ResultViewBB100.
    /// </summary>
    public partial class UCHeader : UserControl
    {
        /// <summary>
        /// Every constructor overwrites this, so it refers to the header built last.
        /// </summary>
        internal static UCHeader Instance;

        // Results in big blinds per 100 hands instead of money.
        internal static bool ShowBB100;

        /// <summary>
        /// Steps are numbered 1 to 8; the arrays below hold step n at index n - 1.
        /// </summary>
        internal const int StepCount = 8;

        internal bool RunningCompleteAnalysis;

        private readonly bool[] stepDone = new bool[StepCount];

        private FlowLayoutPanel stepPanel;
        private Button[] stepButtons;
        private ComboBox tableSizeComboBox;
        private CheckBox bb100CheckBox;
        private Label progressLabel;
        private Label licenceLabel;
        private Button completeAnalysisButton;

        public UCHeader()
        {
            InitializeComponent();
            Instance = this;
            LBSettings settings = new LBSettings().LoadOrDefault();
            // Index 0 is 6-Max and 1 is 9-Max, the item order Is6Max relies on.
            tableSizeComboBox.SelectedIndex = settings.GameType6Max ? 0 : 1;
            bb100CheckBox.Checked = settings.ResultViewBB100;
            ShowBB100 = settings.ResultViewBB100;
            // Hooked after the initial values are set, so loading the settings does not save them
            // straight back.
            tableSizeComboBox.SelectedIndexChanged += new EventHandler(this.OnViewChoiceChanged);
            bb100CheckBox.CheckedChanged += new EventHandler(this.OnViewChoiceChanged);
            Ab0po3bMo3();
        }

        internal bool Is6Max
        {
            get { return tableSizeComboBox.SelectedIndex == 0; }
        }

        internal bool IsStepDone(int step)
        {
            // Step is 1-based; 0 or above StepCount throws IndexOutOfRangeException.
            return stepDone[step - 1];
        }

        // A step saved its result: its button is marked. Every caller passes false for both flags.
        internal void UpdateStepState(bool first, int step, bool last)
        {
            stepDone[step - 1] = true;
            stepButtons[step - 1].Font = new Font(stepButtons[step - 1].Font, FontStyle.Bold);
        }

        // Clears the marks of every step and the progress text.
        internal void ClearStepMarks()
        {
            for (int i = 0; i < StepCount; i++)
            {
                stepDone[i] = false;
                stepButtons[i].Font = new Font(stepButtons[i].Font, FontStyle.Regular);
            }
            progressLabel.Text = "";
        }

        // Shows the licence state after it changed.
        internal void Ab0po3bMo3()
        {
            licenceLabel.Text = Licensing2.LicenseState.Registered ? "Registered" : "Unregistered";
        }

        internal void ReportCompleteAnalysisProgress(string text)
        {
            progressLabel.Text = text;
            // Paints now rather than when the message loop next runs.
            progressLabel.Refresh();
        }

        private void OnStepClick(object sender, EventArgs e)
        {
            // Tag holds the 1-based step number.
            NavigationService.ShowStep((int)((Button)sender).Tag);
        }

        private void OnViewChoiceChanged(object sender, EventArgs e)
        {
            ShowBB100 = bb100CheckBox.Checked;
            // Reloads the saved settings so only these two values change on save.
            LBSettings settings = new LBSettings().LoadOrDefault();
            settings.GameType6Max = Is6Max;
            settings.ResultViewBB100 = ShowBB100;
            settings.Save();
            ApplyViewChoice();
        }

        private void InitializeComponent()
        {
            this.stepPanel = new FlowLayoutPanel();
            this.tableSizeComboBox = new ComboBox();
            this.bb100CheckBox = new CheckBox();
            this.progressLabel = new Label();
            this.licenceLabel = new Label();
            this.completeAnalysisButton = new Button();
            this.SuspendLayout();
            this.stepPanel.Location = new Point(0, 0);
            this.stepPanel.Size = new Size(720, 32);
            this.stepButtons = new Button[StepCount];
            for (int i = 0; i < StepCount; i++)
            {
                Button button = new Button();
                button.Size = new Size(74, 26);
                button.Tag = i + 1;
                button.Text = "Step " + (i + 1);
                button.Click += new EventHandler(this.OnStepClick);
                this.stepButtons[i] = button;
                this.stepPanel.Controls.Add(button);
            }
            Button opponentsButton = new Button();
            opponentsButton.Size = new Size(74, 26);
            opponentsButton.Text = "Opponents";
            opponentsButton.Click += new EventHandler(this.OnOpponentsClick);
            this.stepPanel.Controls.Add(opponentsButton);
            Button filterButton = new Button();
            filterButton.Location = new Point(816, 30);
            filterButton.Size = new Size(56, 24);
            filterButton.Text = "Filter";
            filterButton.Click += new EventHandler(this.OnFilterClick);
            this.Controls.Add(filterButton);
            this.tableSizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.tableSizeComboBox.Items.AddRange(new object[] { "6-Max", "9-Max" });
            this.tableSizeComboBox.Location = new Point(728, 4);
            this.tableSizeComboBox.Size = new Size(80, 21);
            this.bb100CheckBox.Location = new Point(816, 4);
            this.bb100CheckBox.Size = new Size(70, 22);
            this.bb100CheckBox.Text = "bb/100";
            this.licenceLabel.Location = new Point(894, 8);
            this.licenceLabel.Size = new Size(100, 18);
            this.progressLabel.Location = new Point(4, 36);
            this.progressLabel.Size = new Size(808, 18);
            this.Controls.Add(this.stepPanel);
            this.Controls.Add(this.tableSizeComboBox);
            this.Controls.Add(this.bb100CheckBox);
            this.Controls.Add(this.licenceLabel);
            this.completeAnalysisButton.Location = new Point(876, 30);
            this.completeAnalysisButton.Size = new Size(118, 24);
            this.completeAnalysisButton.Text = "Complete analysis";
            this.completeAnalysisButton.Click += new EventHandler(this.OnCompleteAnalysisClick);
            this.Controls.Add(this.completeAnalysisButton);
            this.Controls.Add(this.progressLabel);
            this.Size = new Size(1000, 58);
            this.ResumeLayout(false);
        }
    }
}
