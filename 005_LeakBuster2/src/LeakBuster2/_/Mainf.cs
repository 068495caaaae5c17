using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using LeakBuster.BL;
using LeakBuster.BL.Env;
using LeakBuster2._5;

namespace LeakBuster2._
{
    /// <summary>
    /// The leak-analysis window: the step header above the step screens, one shown at a time. On
    /// start it shows the splash screen while it checks the licence, loads the tracker database
    /// settings and creates the steps.
    /// </summary>
    public class Mainf : Form
    {
        internal static Mainf instance;

        // A database settings file (a serialized DBInfo) that replaces the tracker's own
        // configuration, for testers (FrmTest).
        internal static string HEMConfigPathForTester;

        private UCHeader header;
        private Panel stepPanel;
        private readonly Dictionary<int, Control> steps = new Dictionary<int, Control>();

        internal int CurrentStep;

        public Mainf()
        {
            instance = this;
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            using (SplashForm splash = new SplashForm())
            {
                splash.Show();
                splash.ReportProgress(100, "licence");
                splash.Refresh();
                LicenseGate.LicenseChecker.CheckLicenseStatus();
                header.Ab0po3bMo3();
                splash.ReportProgress(400, "database settings");
                splash.Refresh();
                try
                {
                    LoadDatabaseConfig();
                }
                catch (Exception ex)
                {
                    Logger.Log("Mainf.LoadDatabaseConfig: " + ex);
                }
                splash.ReportProgress(700, "steps");
                splash.Refresh();
                CreateSteps();
                try
                {
                    // Resets every step's filter; it stops at the first step that is not in the window.
                    Startup.StartupRunner.RunStartupSequence();
                }
                catch (Exception ex)
                {
                    Logger.Log("StartupRunner.RunStartupSequence: " + ex);
                }
                splash.ReportProgress(1000, "steps");
            }
            ShowStep(1);
        }

        // The step screens that are in the build, each created once (each sets its Instance).
        private void CreateSteps()
        {
            AddStep(1, new UCStep1New());
            AddStep(2, new App.Lookup.GaugeResultPage());
            AddStep(3, new StatPreviewForms.ReportPanel());
            AddStep(4, new StakeReports.StakeReportPanel());
            AddStep(6, new HandAnalysis.HandAnalysisControl());
            AddStep(7, new UCStep7());
            AddStep(8, new UCStep8());
            OpponentViews.OpponentStatsPanel opponents = new OpponentViews.OpponentStatsPanel();
            opponents.InitializeColumns();
            opponents.LocalizeHeaders();
            AddStep(UCHeader.OpponentsStep, opponents);
        }

        // Chooses the tracker database the screens read: the tester's settings file when one is
        // named, else the default database of the tracker's configuration (PokerTracker 4, else 3).
        internal static void LoadDatabaseConfig()
        {
            DBInfo database = null;
            if (!string.IsNullOrEmpty(HEMConfigPathForTester))
            {
                using (StreamReader reader = new StreamReader(HEMConfigPathForTester))
                {
                    database = (DBInfo)new XmlSerializer(typeof(DBInfo)).Deserialize(reader);
                }
            }
            else
            {
                List<DBInfo> databases = AppEnv.Instance.Pt4Config.AllDatabases;
                if (databases.Count == 0)
                {
                    databases = AppEnv.Instance.Pt3Config.AllDatabases;
                }
                database = databases.Find(d => d.IsDefault);
            }
            if (database == null)
            {
                return;
            }
            LBSettings.CurrentDB = database;
            Licensing2.LicenseState.zkV39MHl9U = database.HostName;
            Licensing2.LicenseState.Dby33OB0FK = database.Port;
            Licensing2.LicenseState.w3Y3wryqGg = database.UserId;
            Licensing2.LicenseState.poQ3xm6AmG = database.Pass;
            Licensing2.LicenseState.aWj3STwCRJ = database.Database;
        }

        // The licensee named by the validated licence; empty while unregistered.
        internal string GetRegisteredMail()
        {
            if (!Licensing2.LicenseState.Registered || LicenseGate.LicenseChecker.CurrentLicense == null)
            {
                return "";
            }
            return LicenseGate.LicenseChecker.CurrentLicense.RegistrationInfo["Licensed to"] ?? "";
        }

        // Opens an advice's link (a web page or a lesson file) with the system's own handler.
        internal static void OpenLink(string link)
        {
            if (!string.IsNullOrEmpty(link))
            {
                System.Diagnostics.Process.Start(link);
            }
        }

        // Rates a statistic 1 to 10 against its scoring range: 10 inside [low, high], and outside
        // it 10 less the distance times the side's multiplier ("high" + separator + "low"), so
        // 35 against [20, 30] with a high multiplier of 0.5 rates 7.
        internal static int RateStatistic(float value, float high, float low, string multipliers)
        {
            string[] parts = multipliers.Split(new string[] { LocalText.StringTable.jJvQsjMKLXY(669140) }, StringSplitOptions.None);
            double distance = value > high ? (value - high) * double.Parse(parts[0]) : value < low ? (low - value) * double.Parse(parts[parts.Length - 1]) : 0;
            return (int)Math.Max(1, Math.Min(10, Math.Round(10 - distance)));
        }

        // Describes step 7's item of that rank (1-based): the source holds no text for an item but its name.
        internal static string GetRankDescription(int rank)
        {
            return UCStep7.HandNames.GetAll()[rank - 1];
        }

        // Runs step 7's item of that name: step 7 is shown with the item chosen.
        internal void RunFilter(string name)
        {
            if (UCStep7.Instance != null && UCStep7.Instance.SelectItem(name))
            {
                ShowStep(7);
            }
        }

        // Adds a step screen under its number.
        internal void AddStep(int step, Control screen)
        {
            screen.Dock = DockStyle.Fill;
            screen.Visible = false;
            steps[step] = screen;
            stepPanel.Controls.Add(screen);
        }

        // Shows step N; a step not in the build is not shown. Showing step 4 runs its first period.
        internal void ShowStep(int step)
        {
            if (!steps.ContainsKey(step))
            {
                return;
            }
            foreach (KeyValuePair<int, Control> pair in steps)
            {
                pair.Value.Visible = pair.Key == step;
            }
            CurrentStep = step;
            (steps[step] as StakeReports.StakeReportPanel)?.ResetPeriodSelection();
        }

        private void InitializeComponent()
        {
            this.header = new UCHeader();
            this.stepPanel = new Panel();
            this.SuspendLayout();
            this.header.Dock = DockStyle.Top;
            this.stepPanel.Dock = DockStyle.Fill;
            this.Controls.Add(this.stepPanel);
            this.Controls.Add(this.header);
            this.ClientSize = new Size(1000, 700);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Leak analysis";
            this.ResumeLayout(false);
        }
    }
}
