/*
 * Exercises the coaches module through CoachesModuleManager.Instance against a CoachesWebService
 * that each test instance starts in a field initializer and closes in Dispose, both on threads of
 * their own. The manager hands each result to a callback, so Answer blocks the test until that
 * callback runs or 30 seconds pass. The manager, CoachesModuleEnv.Instance and
 * CoachesCache.Instance are singletons whose state carries from one test to the next. For that
 * reason NewCoach makes a fresh login every time and List sets the admin mode before each fetch.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using CoachesServiceStub;
using DbConnector;
using NordeVio.CoachesModule;
using NordeVio.CoachesModule.Logic;
using Xunit;

namespace App.Tests
{
    // The manager's jobs against the stand-in service, hosted at the address the test config gives the manager.
    public class CoachesModuleTests : IDisposable
    {
        private static readonly string address = ConfigurationManager.AppSettings["CoachesWebServiceAddress"];
        /// <summary>
        /// Counter shared by all tests; Interlocked keeps two coaches made at the same moment from
        /// drawing the same number.
        /// </summary>
        private static int logins;
        /// <summary>
        /// xUnit builds a new instance for each test, so every test runs against a host started
        /// just for it; this initializer runs before the constructor body.
        /// </summary>
        private ServiceHost host = OnOwnThread(() => CoachesWebService.Start(address));

        public CoachesModuleTests()
        {
            // A fresh view model for each test; the unreachable-service test reads its IsWaiting
            // flag after the failed calls.
            CoachesModuleEnv.Instance.CoachesMainViewModel = new CoachesMainViewModel(null);
        }

        public void Dispose()
        {
            // Closed on a separate thread for the same Mono reason as the opening, so the test
            // thread keeps no scope left behind by the host.
            OnOwnThread(() => { this.host.Close(); return 0; });
        }

        // Under Mono a ServiceHost opened on a thread leaves that thread a TransactionScope which its Close completes,
        // and every later Npgsql Open on the thread then fails: the host is opened and closed on threads of their own.
        private static T OnOwnThread<T>(Func<T> job)
        {
            // The result is written by the new thread; Join both blocks until the job is done and
            // makes that write visible here.
            T result = default(T);
            var thread = new System.Threading.Thread(() => result = job());
            thread.Start();
            thread.Join();
            return result;
        }

        private static CoachesModuleManager Manager
        {
            // One manager for the whole run, so anything it caches survives between tests.
            get { return CoachesModuleManager.Instance; }
        }

        // Runs a job of the manager and waits for the answer it hands back.
        private static T Answer<T>(Action<Action<T>> job)
        {
            // The callback may run on any thread, or even before job returns; in that case the
            // event is already set and WaitOne returns at once.
            T answer = default(T);
            ManualResetEvent answered = new ManualResetEvent(false);
            job(value => { answer = value; answered.Set(); });
            // A call that never answers fails the test after 30 seconds instead of hanging it.
            Assert.True(answered.WaitOne(30000), "no answer");
            return answer;
        }

        // Closes the message boxes the job shows on this thread and returns their number.
        private static int ClosingMessageBoxes(Action job)
        {
            int shown = 0;
            // A Windows Forms timer ticks only while this thread pumps messages, which a modal
            // message box does inside job; every 200 ms it closes the boxes it finds there.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The form class of a message box is declared inside MessageBox, which is how the
                // boxes are told apart from other open forms; ToArray copies the list first,
                // because closing a form changes OpenForms.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().DeclaringType == typeof(MessageBox)).ToArray())
                {
                    shown++;
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                job();
            }
            finally
            {
                // Disposed even when job throws, so no later box on this thread gets closed by a
                // leftover timer.
                timer.Dispose();
            }
            return shown;
        }

        private static Coach NewCoach()
        {
            // Counter plus clock ticks gives a login no earlier run or test has used, so the
            // insert is not refused as a duplicate.
            Coach coach = new Coach { Login = "coach" + Interlocked.Increment(ref logins) + DateTime.Now.Ticks, Password = "pw", Name = "Coach" };
            coach.Id = Answer<int>(done => Manager.InserCoach(coach, done));
            // An id above zero means the service stored the coach; a refused insert answers -1, as
            // RefusesToRegisterALoginKnownToTheCache shows.
            Assert.True(coach.Id > 0);
            return coach;
        }

        private static Coach[] List(bool admin)
        {
            // GetAllCoachesByMode reads the mode from CoachesModuleEnv, so it has to be set before
            // the call.
            CoachesModuleEnv.Instance.IsAdminMode = admin;
            return Answer<Coach[]>(done => Manager.GetAllCoachesByMode(done));
        }

        [Fact]
        public void WindowLogsInListsTheCoachesAndShowsTheProfile()
        {
            CoachesMainForm.ShowWindow();
            // Single fails if the window did not open or opened twice.
            CoachesMainForm window = Application.OpenForms.OfType<CoachesMainForm>().Single();
            // Reads a private field of the window by name; a renamed control breaks this test.
            Func<string, object> field = name => typeof(CoachesMainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
            // Runs f on the window's thread through Invoke, which blocks until the test thread
            // pumps messages.
            Func<Func<bool>, bool> on = f => (bool)window.Invoke(f);
            // Waits, on a thread of its own, until the window takes input again and the condition holds.
            Func<Func<bool>, bool> waitFor = f => SpinWait.SpinUntil(() => { Thread.Sleep(100); return on(() => ((Panel)field("pnlMain")).Enabled && f()); }, 30000);
            bool shown = false;
            // The clicks come from a second thread because the test thread has to keep the
            // window's message loop running below; without that loop every Invoke would wait
            // forever.
            Thread user = new Thread(() =>
            {
                // Logs in as admin only after the window first takes input; the button is found by
                // its text, not by its field name.
                if (waitFor(() => true) && on(() =>
                {
                    ((TextBox)field("txtLogin")).Text = "admin";
                    ((TextBox)field("txtPassword")).Text = "admin";
                    ((Panel)field("pnlMain")).Controls.OfType<Button>().Single(b => b.Text == "Log in").PerformClick();
                    return true;
                }))
                    shown = waitFor(() => ((TextBox)field("txtProfileLogin")).Text == "admin");
                // Closed whether or not the steps worked, so the thread ends and the pumping loop
                // below stops.
                window.Invoke(new Action(window.Close));
            });
            user.Start();
            while (user.IsAlive)
            {
                // Serves the user thread's Invoke calls and the window's own events until that
                // thread is done.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(shown);
            Assert.Contains(((ListBox)field("lstCoaches")).Items.Cast<Coach>(), c => c.Login == "admin");
            // An admin login leaves the module in admin mode.
            Assert.True(CoachesModuleEnv.Instance.IsAdminMode);
        }

        [Fact]
        public void LogsInWithTheAccountsPassword()
        {
            // The right password returns the account with IsAdmin set; a wrong one answers null
            // instead of throwing.
            Assert.True(Answer<Coach>(done => Manager.Login("admin", "admin", done)).IsAdmin);
            Assert.Null(Answer<Coach>(done => Manager.Login("admin", "wrong", done)));
        }

        [Fact]
        public void ListsUnapprovedCoachesInAdminModeOnlyAndCachesTheList()
        {
            Coach coach = NewCoach();
            // A new coach is unapproved: the user-mode list leaves it out, and the admin-mode list
            // shows it.
            Assert.DoesNotContain(List(false), c => c.Id == coach.Id);
            Assert.Contains(List(true), c => c.Id == coach.Id);
            // After the admin list has been fetched, the lookup by login finds the same id.
            Assert.Equal(coach.Id, Answer<Coach>(done => Manager.GetCoachByLogin(coach.Login, done)).Id);
        }

        [Fact]
        public void ApprovedCoachIsListedInUserMode()
        {
            Coach coach = NewCoach();
            // The approval call answers true on success, and the next user-mode list carries
            // IsApproved.
            Assert.True(Answer<bool>(done => Manager.SetApprovement(coach, true, done)));
            Assert.Contains(List(false), c => c.Id == coach.Id && c.IsApproved);
        }

        [Fact]
        public void FullProfileComesFromTheServiceThenFromTheCache()
        {
            int newId = NewCoach().Id;
            // The coach object is taken from the fetched list, not the one NewCoach built.
            Coach coach = List(true).Single(c => c.Id == newId);
            Answer<int>(done => Manager.AddFeedback(new CoachFeedback { IdCoach = coach.Id, Text = "good" }, done));
            Coach full = Answer<Coach>(done => Manager.GetFullProfile(coach, done));
            Assert.Equal("good", full.CoachFeedbacks.Single().Text);
            // The second call must return the very same instance, which proves it came from the
            // cache and not from a new service call.
            Assert.Same(full, Answer<Coach>(done => Manager.GetFullProfile(coach, done)));
        }

        [Fact]
        public void ArticleIsAddedThenDeletedAfterTheListWasReloaded()
        {
            Coach coach = NewCoach();
            // Loads the full profile first, so the coach is cached before the article is added.
            Answer<Coach>(done => Manager.GetFullProfile(coach, done));
            CoachArticle article = new CoachArticle { IdCoach = coach.Id, Title = "Ranges" };
            int id = Answer<int>(done => Manager.ProcessArticle(article, done));
            // ProcessArticle writes the new id back into the object it was given.
            Assert.Equal(id, article.Id);
            // The cached coach holds that same article object, not a copy.
            Assert.Same(article, CoachesCache.Instance.GetCachedCoach(coach.Id).CoachArticles.Single());
            // Reloads the list between adding and deleting; the delete still has to work and still
            // has to empty the profile.
            List(true);
            Assert.True(Answer<bool>(done => Manager.DeleteArticle(article, done)));
            Assert.Empty(Answer<Coach>(done => Manager.GetFullProfile(coach, done)).CoachArticles);
            // The article of a coach that is not cached is deleted too.
            Answer<int>(done => Manager.ProcessArticle(article, done));
            // Taken out of the cache so the next delete meets a coach that is not cached.
            CoachesCache.Instance.RemoveCoach(coach.Id);
            Assert.True(Answer<bool>(done => Manager.DeleteArticle(article, done)));
        }

        [Fact]
        public void VideoIsAddedThenDeleted()
        {
            Coach coach = NewCoach();
            Answer<Coach>(done => Manager.GetFullProfile(coach, done));
            CoachVideo video = new CoachVideo { IdCoach = coach.Id, Title = "River play", Url = "http://video.example/1" };
            int id = Answer<int>(done => Manager.AddVideo(video, done));
            Assert.Equal(id, video.Id);
            Assert.True(Answer<bool>(done => Manager.DeleteVideo(video, done)));
            // The delete clears the cached list; dropping the cache and reloading checks that the
            // service lost the video too.
            Assert.Empty(CoachesCache.Instance.GetCachedCoach(coach.Id).CoachVideos);
            CoachesCache.Instance.RemoveCoach(coach.Id);
            Assert.Empty(Answer<Coach>(done => Manager.GetFullProfile(coach, done)).CoachVideos);
            // A video of a coach that is not cached is deleted too.
            Answer<int>(done => Manager.AddVideo(video, done));
            CoachesCache.Instance.RemoveCoach(coach.Id);
            Assert.True(Answer<bool>(done => Manager.DeleteVideo(video, done)));
            Assert.Empty(Answer<Coach>(done => Manager.GetFullProfile(coach, done)).CoachVideos);
        }

        [Fact]
        public void RefusesToRegisterALoginKnownToTheCache()
        {
            // Puts a coach into the cache only, so the service has never seen this login.
            CoachesCache.Instance.Fill(new[] { new Coach { Id = 999, Login = "cachedonly" } }, false);
            int id = 0;
            // The refusal shows one message box, which would block the test if ClosingMessageBoxes
            // did not close it.
            int boxes = ClosingMessageBoxes(() => id = Answer<int>(done => Manager.InserCoach(new Coach { Login = "cachedonly" }, done)));
            Assert.Equal(-1, id);
            Assert.Equal(1, boxes);
        }

        [Fact]
        public void RefusesANullCoachAndAnUnknownId()
        {
            // Null input throws at once, before any callback, so no Answer is used; the message is
            // checked word for word.
            Assert.Equal("Null coach passed", Assert.Throws<Exception>(() => Manager.GetFullProfile(null, c => { })).Message);
            Assert.Throws<Exception>(() => Manager.MoveCoach(null, true, b => { }));
            Assert.Throws<Exception>(() => Manager.RemoveCoach(-1, b => { }));
            // An id no coach has yields a null profile and a false removal, not an exception.
            Assert.Null(Answer<Coach>(done => Manager.GetFullProfile(new Coach { Id = int.MaxValue }, done)));
            Assert.False(Answer<bool>(done => Manager.RemoveCoach(int.MaxValue, done)));
        }

        [Fact]
        public void AnswersNothingWhenTheServiceIsUnreachable()
        {
            // Shuts the host so every call fails to reach the service.
            OnOwnThread(() => { this.host.Close(); return 0; });
            Assert.Null(Answer<Coach>(done => Manager.Login("admin", "admin", done)));
            Assert.Null(Answer<Coach[]>(done => Manager.GetAllCoachesByMode(done)));
            // After the failed calls the view model no longer shows the module as waiting.
            Assert.False(CoachesModuleEnv.Instance.CoachesMainViewModel.IsWaiting);
            // Replaced in the field so Dispose closes the new host; the last login proves the
            // manager recovers once the service is back.
            this.host = OnOwnThread(() => CoachesWebService.Start(address));
            Assert.NotNull(Answer<Coach>(done => Manager.Login("admin", "admin", done)));
        }
    }
}
