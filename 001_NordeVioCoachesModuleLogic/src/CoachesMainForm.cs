using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DbConnector;
using NordeVio.CoachesModule.Logic;

namespace NordeVio.CoachesModule
{
    /// <summary>
    /// The coaches window: logs in, lists the coaches (all of them once an administrator logged in, else the approved
    /// ones), shows the profile of the coach chosen in the list and runs each job of the CoachesModuleManager on it.
    /// The profiles opened are sent to the service as clicks when the window closes. While the service is asked,
    /// the window takes no input (CoachesMainViewModel).
    /// </summary>
    internal class CoachesMainForm : Form
    {
        /// <summary>
        /// One window at a time: ShowWindow reuses this instance until it is disposed, and the next
        /// call after that builds a fresh window.
        /// </summary>
        private static CoachesMainForm open;
        private readonly CoachesMainViewModel viewModel;
        /// <summary>
        /// Each selection in the coach list adds one entry, so choosing the same coach twice
        /// records two clicks. The list is sent once, when the window closes, and is never cleared
        /// here.
        /// </summary>
        private readonly List<ClickInfo> clicks = new List<ClickInfo>();
        /// <summary>
        /// This is the coach whose profile the fields show. It is null before the first profile
        /// loads and after a lookup found no coach. Save and the three add buttons do nothing while
        /// it is null.
        /// </summary>
        private Coach shown;
        /// <summary>
        /// This is the last job outcome. When a wait ends, the status line goes back to this text,
        /// so a wait text never stays on screen after the wait.
        /// </summary>
        private string message;

        /// <summary>Opens the coaches window, or brings the open one to the front.</summary>
        public static void ShowWindow()
        {
            // Closing a window opened with Show disposes it, but the static field still refers to
            // it, so IsDisposed decides whether a new window is needed.
            if (open == null || open.IsDisposed)
            {
                open = new CoachesMainForm();
                open.Show();
            }
            else
                open.Activate();
        }

        public CoachesMainForm()
        {
            this.InitializeComponent();
            this.viewModel = new CoachesMainViewModel(this);
            this.viewModel.WaitChanged += (s, e) =>
            {
                // Disabling the panel blocks every list, box and button during a wait. The status
                // label is added to the form, not the panel, so it still shows the wait text.
                this.pnlMain.Enabled = !this.viewModel.IsWaiting;
                this.lblStatus.Text = this.viewModel.IsWaiting ? this.viewModel.WaitText : this.message;
            };
            // Admin mode is reset here, so each new window starts as "Not logged in" even if an
            // earlier window logged in as an administrator.
            CoachesModuleEnv.Instance.CoachesMainViewModel = this.viewModel;
            CoachesModuleEnv.Instance.IsAdminMode = false;
        }

        private static CoachesModuleManager Manager
        {
            get { return CoachesModuleManager.Instance; }
        }

        // The four look-up lists, then the coaches.
        private void CoachesMainForm_Load(object sender, EventArgs e)
        {
            // Each look-up list is asked for only after the one before it has answered, and the
            // coaches come last. Any profile opened from the list can then select its combo items
            // by id.
            Manager.GetAllGameTypes(gameTypes =>
            {
                Fill(this.cmbGameType, gameTypes);
                Manager.GetAllStakeLevels(stakeLevels =>
                {
                    Fill(this.cmbStakeLevel, stakeLevels);
                    Manager.GetAllYearsCoaching(years =>
                    {
                        Fill(this.cmbYearsCoaching, years);
                        Manager.GetAllPricingTypes(pricingTypes =>
                        {
                            Fill(this.cmbPricingType, pricingTypes);
                            this.LoadCoaches(null);
                        });
                    });
                });
            });
        }

        private static void Fill(ComboBox comboBox, object[] items)
        {
            // A null answer leaves the combo empty instead of keeping the old items.
            comboBox.Items.Clear();
            if (items != null)
                comboBox.Items.AddRange(items);
        }

        // Shows the outcome of a job in the status line.
        private void Say(string text)
        {
            this.message = text;
            this.lblStatus.Text = text;
        }

        private void LoadCoaches(Action then)
        {
            Manager.GetAllCoachesByMode(coaches =>
            {
                // The list is cleared before the null check, so a failed reload leaves it empty
                // and "then" is not run.
                this.lstCoaches.Items.Clear();
                if (coaches == null)
                {
                    this.Say("The coaches service did not answer.");
                    return;
                }
                this.lstCoaches.Items.AddRange(coaches);
                // "then" runs only once the new items are in the list.
                then?.Invoke();
            });
        }

        private Coach SelectedCoach
        {
            get { return this.lstCoaches.SelectedItem as Coach; }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Manager.Login(this.txtLogin.Text, this.txtPassword.Text, coach =>
            {
                if (coach == null)
                {
                    this.Say("Login refused.");
                    return;
                }
                // Admin mode is set before the reload, so the list that follows is already fetched
                // in the new mode.
                CoachesModuleEnv.Instance.IsAdminMode = coach.IsAdmin;
                this.lblMode.Text = "Logged in as " + coach.Login + (coach.IsAdmin ? ": admin mode" : "");
                // The logged-in coach's profile is opened directly, not selected in the list, so
                // it adds no click.
                this.LoadCoaches(() => this.OpenProfile(coach));
            });
        }

        private void lstCoaches_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.SelectedCoach == null)
                return;
            // A click is recorded for every selection change that lands on a coach, including the
            // one btnFind makes by setting SelectedItem.
            this.clicks.Add(new ClickInfo { IdCoach = this.SelectedCoach.Id, Date = DateTime.Now });
            this.OpenProfile(this.SelectedCoach);
        }

        private void OpenProfile(Coach coach)
        {
            Manager.GetFullProfile(coach, this.ShowProfile);
        }

        private void ShowProfile(Coach coach)
        {
            // shown is set even when coach is null, so a failed lookup makes Save do nothing until
            // another profile loads.
            this.shown = coach;
            if (coach == null)
            {
                this.Say("No such coach.");
                return;
            }
            this.txtProfileLogin.Text = coach.Login;
            // The password box is emptied, so a later Save keeps the stored password unless a new
            // one is typed (see Edited).
            this.txtProfilePassword.Text = "";
            this.txtName.Text = coach.Name;
            this.txtDescription.Text = coach.Description;
            // When no item has the coach's id, FirstOrDefault gives null and the selection is
            // cleared. Edited then writes 0 for that id.
            this.cmbGameType.SelectedItem = this.cmbGameType.Items.Cast<GameType>().FirstOrDefault(x => x.Id == coach.IdGameType);
            this.cmbStakeLevel.SelectedItem = this.cmbStakeLevel.Items.Cast<StakeLevel>().FirstOrDefault(x => x.Id == coach.IdStakeLevel);
            this.cmbYearsCoaching.SelectedItem = this.cmbYearsCoaching.Items.Cast<YearsCoachingRange>().FirstOrDefault(x => x.Id == coach.IdYearsCoaching);
            this.cmbPricingType.SelectedItem = this.cmbPricingType.Items.Cast<PricingType>().FirstOrDefault(x => x.Id == coach.IdPricingType);
            // The by-id look-ups block: under Mono a blocking call from the window's thread can wait for ever, so
            // they run on a worker thread, inside the wait.
            this.viewModel.WaitForResponse("Loading look-ups ...");
            ThreadPool.QueueUserWorkItem(state => this.viewModel.ResponseEndWait(string.Join(", ", new object[]
            {
                Manager.GetGameTypeById(coach.IdGameType), Manager.GetStakeLevelById(coach.IdStakeLevel),
                Manager.GetYearsCoachingById(coach.IdYearsCoaching), Manager.GetPricingTypeById(coach.IdPricingType)
            }.Where(x => x != null)), summary => this.lblSummary.Text = summary));
            // The three lists are filled straight away while the summary still loads on the worker
            // thread. AddRange needs each array to be non-null.
            this.lstArticles.Items.Clear();
            this.lstArticles.Items.AddRange(coach.CoachArticles);
            this.lstVideos.Items.Clear();
            this.lstVideos.Items.AddRange(coach.CoachVideos);
            this.lstFeedbacks.Items.Clear();
            this.lstFeedbacks.Items.AddRange(coach.CoachFeedbacks);
        }

        // The profile fields put into the coach.
        private Coach Edited(Coach coach)
        {
            coach.Login = this.txtProfileLogin.Text;
            // An empty box keeps the coach's current password.
            if (this.txtProfilePassword.Text != "")
                coach.Password = this.txtProfilePassword.Text;
            coach.Name = this.txtName.Text;
            coach.Description = this.txtDescription.Text;
            // A combo with no selection gives id 0.
            coach.IdGameType = (this.cmbGameType.SelectedItem as GameType)?.Id ?? 0;
            coach.IdStakeLevel = (this.cmbStakeLevel.SelectedItem as StakeLevel)?.Id ?? 0;
            coach.IdYearsCoaching = (this.cmbYearsCoaching.SelectedItem as YearsCoachingRange)?.Id ?? 0;
            coach.IdPricingType = (this.cmbPricingType.SelectedItem as PricingType)?.Id ?? 0;
            return coach;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (this.shown == null)
                return;
            // Edited writes the fields into the shown coach object itself, so that object holds
            // the edits even when the save fails.
            Manager.UpdateCoachProfile(this.Edited(this.shown), saved =>
            {
                this.Say(saved ? "Profile saved." : "Profile not saved.");
                this.LoadCoaches(null);
            });
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // A negative id counts as refused. Zero and above counts as registered and reloads the
            // list.
            Manager.InserCoach(this.Edited(new Coach()), id =>
            {
                this.Say(id < 0 ? "Not registered." : "Registered; an administrator approves the new coach.");
                if (id >= 0)
                    this.LoadCoaches(null);
            });
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            Manager.GetCoachByLogin(this.txtProfileLogin.Text, coach =>
            {
                // The coach is found by login on the service and then matched by id in the list.
                // Selecting it there raises SelectedIndexChanged, which records a click and opens
                // the profile.
                Coach listed = coach == null ? null : this.lstCoaches.Items.Cast<Coach>().FirstOrDefault(c => c.Id == coach.Id);
                // When the coach is already selected, or is not in the list, the profile opens
                // directly and no click is recorded.
                if (coach == null)
                    this.Say("No coach of this login in the list.");
                else if (listed != null && listed != this.SelectedCoach)
                    this.lstCoaches.SelectedItem = listed;
                else
                    this.OpenProfile(coach);
            });
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            this.LoadCoaches(null);
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            this.MoveSelected(true);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            this.MoveSelected(false);
        }

        private void MoveSelected(bool isUp)
        {
            // After the move the whole list reloads, and clearing the items drops the selection.
            if (this.SelectedCoach != null)
                Manager.MoveCoach(this.SelectedCoach, isUp, moved => this.LoadCoaches(null));
        }

        private void btnApprove_Click(object sender, EventArgs e)
        {
            // This flips the selected coach's current approval.
            if (this.SelectedCoach != null)
                Manager.SetApprovement(this.SelectedCoach, !this.SelectedCoach.IsApproved, changed => this.LoadCoaches(null));
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (this.SelectedCoach != null)
                Manager.RemoveCoach(this.SelectedCoach.Id, removed => this.LoadCoaches(null));
        }

        private void btnAddArticle_Click(object sender, EventArgs e)
        {
            if (this.shown != null)
                Manager.ProcessArticle(new CoachArticle { IdCoach = this.shown.Id, Title = this.txtArticleTitle.Text, Text = this.txtArticleText.Text },
                    id => this.OpenProfile(this.shown));
        }

        private void btnDeleteArticle_Click(object sender, EventArgs e)
        {
            if (this.lstArticles.SelectedItem is CoachArticle article)
                Manager.DeleteArticle(article, deleted => this.OpenProfile(this.shown));
        }

        private void btnAddVideo_Click(object sender, EventArgs e)
        {
            if (this.shown != null)
                Manager.AddVideo(new CoachVideo { IdCoach = this.shown.Id, Title = this.txtVideoTitle.Text, Url = this.txtVideoUrl.Text },
                    id => this.OpenProfile(this.shown));
        }

        private void btnDeleteVideo_Click(object sender, EventArgs e)
        {
            if (this.lstVideos.SelectedItem is CoachVideo video)
                Manager.DeleteVideo(video, deleted => this.OpenProfile(this.shown));
        }

        private void btnAddFeedback_Click(object sender, EventArgs e)
        {
            // The result only reaches the status line. The profile is not reopened, so the new
            // review appears in the list only after the profile loads again.
            if (this.shown != null)
                Manager.AddFeedback(new CoachFeedback { IdCoach = this.shown.Id, Text = this.txtFeedback.Text },
                    id => this.Say(id < 0 ? "Review not added." : "Review added."));
        }

        // A request still on the way keeps the window open: the clicks go to the service only once it has answered.
        private void CoachesMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close made by the user is cancelled during a wait. Other close reasons go
            // ahead and still send the clicks.
            if (this.viewModel.IsWaiting && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            else if (this.clicks.Count > 0)
                Manager.UpdateClicks(this.clicks);
        }

        #region Windows Form Designer generated code

        private Panel pnlMain;
        private Label lblStatus, lblMode, lblSummary;
        private TextBox txtLogin, txtPassword, txtProfileLogin, txtProfilePassword, txtName, txtDescription;
        private TextBox txtArticleTitle, txtArticleText, txtVideoTitle, txtVideoUrl, txtFeedback;
        private ListBox lstCoaches, lstArticles, lstVideos, lstFeedbacks;
        private ComboBox cmbGameType, cmbStakeLevel, cmbYearsCoaching, cmbPricingType;

        private void InitializeComponent()
        {
            this.pnlMain = new Panel { Dock = DockStyle.Fill };
            this.lblStatus = new Label { Dock = DockStyle.Bottom, Height = 22 };
            this.Add(new Label { Text = "Login" }, 10, 12, 50);
            this.txtLogin = this.Add(new TextBox(), 60, 10, 120);
            this.Add(new Label { Text = "Password" }, 190, 12, 65);
            this.txtPassword = this.Add(new TextBox { PasswordChar = '*' }, 260, 10, 120);
            this.Add(new Button { Text = "Log in" }, 390, 9, 80).Click += this.btnLogin_Click;
            this.lblMode = this.Add(new Label { Text = "Not logged in" }, 480, 12, 400);

            this.lstCoaches = this.Add(new ListBox(), 10, 45, 300, 400);
            this.lstCoaches.SelectedIndexChanged += this.lstCoaches_SelectedIndexChanged;
            this.Add(new Button { Text = "Reload" }, 10, 450, 58).Click += this.btnReload_Click;
            this.Add(new Button { Text = "Up" }, 70, 450, 58).Click += this.btnUp_Click;
            this.Add(new Button { Text = "Down" }, 130, 450, 58).Click += this.btnDown_Click;
            this.Add(new Button { Text = "Approve" }, 190, 450, 58).Click += this.btnApprove_Click;
            this.Add(new Button { Text = "Delete" }, 250, 450, 60).Click += this.btnDelete_Click;

            this.Add(new Label { Text = "Login" }, 320, 47, 95);
            this.txtProfileLogin = this.Add(new TextBox(), 420, 45, 150);
            this.Add(new Label { Text = "Password" }, 580, 47, 65);
            this.txtProfilePassword = this.Add(new TextBox { PasswordChar = '*' }, 650, 45, 120);
            this.Add(new Label { Text = "Name" }, 320, 73, 95);
            this.txtName = this.Add(new TextBox(), 420, 71, 350);
            this.Add(new Label { Text = "Description" }, 320, 99, 95);
            this.txtDescription = this.Add(new TextBox { Multiline = true }, 420, 97, 350, 40);
            this.Add(new Label { Text = "Game" }, 320, 145, 95);
            this.cmbGameType = this.Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 420, 143, 150);
            this.Add(new Label { Text = "Stakes" }, 580, 145, 65);
            this.cmbStakeLevel = this.Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 650, 143, 120);
            this.Add(new Label { Text = "Years coaching" }, 320, 171, 95);
            this.cmbYearsCoaching = this.Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 420, 169, 150);
            this.Add(new Label { Text = "Pricing" }, 580, 171, 65);
            this.cmbPricingType = this.Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 650, 169, 120);
            this.lblSummary = this.Add(new Label(), 420, 197, 450);
            this.Add(new Button { Text = "Save profile" }, 420, 220, 110).Click += this.btnSave_Click;
            this.Add(new Button { Text = "Register" }, 540, 220, 110).Click += this.btnRegister_Click;
            this.Add(new Button { Text = "Find by login" }, 660, 220, 110).Click += this.btnFind_Click;

            this.Add(new Label { Text = "Articles" }, 320, 257, 95);
            this.lstArticles = this.Add(new ListBox(), 420, 255, 200, 80);
            this.txtArticleTitle = this.Add(new TextBox(), 630, 255, 140);
            this.txtArticleText = this.Add(new TextBox(), 630, 281, 140);
            this.Add(new Button { Text = "Add" }, 630, 307, 68).Click += this.btnAddArticle_Click;
            this.Add(new Button { Text = "Delete" }, 702, 307, 68).Click += this.btnDeleteArticle_Click;
            this.Add(new Label { Text = "Videos" }, 320, 347, 95);
            this.lstVideos = this.Add(new ListBox(), 420, 345, 200, 80);
            this.txtVideoTitle = this.Add(new TextBox(), 630, 345, 140);
            this.txtVideoUrl = this.Add(new TextBox(), 630, 371, 140);
            this.Add(new Button { Text = "Add" }, 630, 397, 68).Click += this.btnAddVideo_Click;
            this.Add(new Button { Text = "Delete" }, 702, 397, 68).Click += this.btnDeleteVideo_Click;
            this.Add(new Label { Text = "Reviews" }, 320, 437, 95);
            this.lstFeedbacks = this.Add(new ListBox(), 420, 435, 200, 60);
            this.txtFeedback = this.Add(new TextBox(), 630, 435, 140);
            this.Add(new Button { Text = "Add review" }, 630, 461, 140).Click += this.btnAddFeedback_Click;

            this.ClientSize = new Size(790, 530);
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.lblStatus);
            this.Text = "Coaches";
            this.Load += this.CoachesMainForm_Load;
            this.FormClosing += this.CoachesMainForm_FormClosing;
        }

        /// <summary>
        /// The default height of 23 is one text-box row. Every control goes into pnlMain, so
        /// disabling the panel disables all of them.
        /// </summary>
        private T Add<T>(T control, int x, int y, int width, int height = 23) where T : Control
        {
            control.Bounds = new Rectangle(x, y, width, height);
            this.pnlMain.Controls.Add(control);
            return control;
        }

        #endregion
    }
}
