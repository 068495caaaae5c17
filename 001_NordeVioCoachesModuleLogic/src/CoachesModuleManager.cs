/*
 * Client-side gateway from the coaches module to a SOAP web service over basic HTTP. A lazily
 * created single instance builds one channel in its constructor, and each public method makes one
 * service call on it. Most methods start an asynchronous Begin call under a shared lock and ask
 * the main view model to show a wait message. Later, on the callback thread, they pass the result
 * or a failure value (null, false or -1) through ResponseEndWait to the caller's delegate. Some
 * results are merged into CoachesCache first, a few lookups are answered from that cache or by a
 * blocking call, and errors are logged and usually shown in a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DbConnector;
using System.Windows.Forms;
using NordeVio;

namespace NordeVio.CoachesModule.Logic
{
    internal class CoachesModuleManager
    {
        /// <summary>
        /// The single shared instance, created on the first read of Instance and then reused; it
        /// owns the one channel that every method here uses.
        /// </summary>
        private static CoachesModuleManager instance;
        /// <summary>
        /// Channel proxy built in the constructor. If building it threw, it stays unset, and any
        /// method that uses it then throws inside its own try block and reports that method's
        /// failure value.
        /// </summary>
        private ICoachesWebService client;
        /// <summary>
        /// Held while a request is started and the wait message is set. The callbacks run later
        /// without taking it, so it does not cover reading replies or updating the cache.
        /// </summary>
        private object syncObj;

        public static CoachesModuleManager Instance
        {
            get
            {
                // Created on the first read, and every later read returns the same object.
                if (instance == null)
                {
                    instance = new CoachesModuleManager();
                }
                return instance;
            }
        }

        private CoachesModuleManager()
        {
            this.syncObj = new object();
            try
            {
                // Text SOAP messages in UTF-8, buffered whole in memory, so MaxBufferSize must
                // match MaxReceivedMessageSize. 104857600 bytes is 100 × 1024 × 1024, which is the
                // largest reply this client accepts.
                BasicHttpBinding binding = new BasicHttpBinding();
                binding.MaxReceivedMessageSize = 104857600;
                binding.MessageEncoding = WSMessageEncoding.Text;
                binding.TextEncoding = Encoding.UTF8;
                binding.TransferMode = TransferMode.Buffered;
                binding.MaxBufferSize = 104857600;
                // All four timeouts are TimeSpan(0, 1, 0), that is, one minute each for opening,
                // sending, receiving and closing.
                binding.ReceiveTimeout = new TimeSpan(0, 1, 0);
                binding.OpenTimeout = new TimeSpan(0, 1, 0);
                binding.SendTimeout = new TimeSpan(0, 1, 0);
                binding.CloseTimeout = new TimeSpan(0, 1, 0);
                binding.MaxBufferPoolSize = 104857600;
                // Reader quotas limit decoded content: array length is effectively unlimited, but
                // a single string value may hold at most 1048576 (1024 × 1024) characters, far
                // below the message size cap.
                binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                binding.ReaderQuotas.MaxStringContentLength = 1048576;
                // The endpoint comes from the CoachesWebServiceAddress app setting, and a built-in
                // address is used when that setting is absent. CreateChannel returns a proxy typed
                // to ICoachesWebService.
                ChannelFactory<ICoachesWebService> factory = new ChannelFactory<ICoachesWebService>(binding, new EndpointAddress(System.Configuration.ConfigurationManager.AppSettings["CoachesWebServiceAddress"] ?? "http://coaches.example/CoachesWebService.svc"));
                this.client = factory.CreateChannel();
            }
            catch (Exception exc)
            {
                // A failure here is logged and shown but not rethrown, so Instance still returns
                // an object, with client left unset.
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
        }

        // Wraps a callback whose End call or cache update may throw on the service's thread: the error is logged
        // and the view gets the failed value, so its wait ends.
        private AsyncCallback Guarded<T>(AsyncCallback callback, T failed, Action<T> retDlg)
        {
            // The delegate returned here is what each Begin call receives. callback is the
            // method's own handler, and failed is that method's failure value, of the same type as
            // a success result, so retDlg always gets a value of its expected type.
            return (res) =>
            {
                try
                {
                    callback(res);
                }
                catch (Exception exc)
                {
                    Logger.Instance.Write(exc.Message);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.ResponseEndWait<T>(failed, retDlg);
                }
            };
        }

        public void Login(string login, string password, Action<Coach> retDlg)
        {
            // A missing delegate means no request at all: the method returns without calling the
            // service or showing a wait message.
            if (retDlg == null)
                return;
            try
            {
                lock (this.syncObj)
                {
                    // Runs on the thread that completes the call. EndLogin rethrows any service or
                    // transport error, and Guarded turns that into a null Coach.
                    AsyncCallback callback = (res) =>
                    {
                        Coach coach = this.client.EndLogin(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<Coach>(coach, retDlg);
                    };
                    // The request starts before the wait message is set, and both steps happen
                    // while syncObj is held.
                    this.client.BeginLogin(login, password, Guarded(callback, null, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Loging in ...");
                }
            }
            catch (Exception exc)
            {
                // Reached only when starting the request fails. The delegate is then invoked
                // directly on the calling thread with null, and unlike most methods here no
                // message box is shown.
                Logger.Instance.Write(exc.Message);
                retDlg.Invoke(null);
            }
        }

        /// <summary>
        /// Loads the coach list for the current mode and refills the cache with it before the
        /// caller sees the result.
        /// </summary>
        public void GetAllCoachesByMode(Action<Coach[]> retDlg)
        {
            if (retDlg == null)
                return;
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                        {
                            // Handled inline instead of through Guarded, with the same effect: if
                            // End or the cache fill throws, the caller gets null.
                            try
                            {
                                Coach[] coaches = this.client.EndGetAllCoachesByMode(res);
                                // If EndGetAllCoachesByMode throws, Fill is never reached, so the
                                // cache is refilled only from a successful reply.
                                CoachesCache.Instance.Fill(coaches, false);
                                CoachesModuleEnv.Instance.CoachesMainViewModel.
                                    ResponseEndWait<Coach[]>(coaches, retDlg);
                            }
                            catch (Exception exc)
                            {
                                Logger.Instance.Write(exc.Message);
                                CoachesModuleEnv.Instance.CoachesMainViewModel.ResponseEndWait<Coach[]>(null, retDlg);
                            }
                        };
                    // IsAdminMode is read when the request starts, not when the reply arrives.
                    this.client.BeginGetAllCoachesByMode(CoachesModuleEnv.Instance.IsAdminMode, false, callback, null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Loading coaches ...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                retDlg.Invoke(null);
            }
        }

        public void GetFullProfile(Coach coach, Action<Coach> retDlg)
        {
            // This check sits outside the try block, so a null coach throws to the caller and
            // retDlg is never invoked.
            if (coach == null)
                throw new Exception("Null coach passed");
            try
            {
                lock (this.syncObj)
                {
                    // On a cache hit, retDlg is invoked synchronously on the calling thread and no
                    // wait message is shown, unlike the service path below.
                    if (CoachesCache.Instance.HasAllCachedData(coach))
                    {
                        retDlg.Invoke(CoachesCache.Instance.GetCachedCoach(coach.Id));
                        return;
                    }
                    AsyncCallback callback = (res) =>
                    {
                        Coach cch = this.client.EndGetFullCoachProfile(res);
                        // The fetched profile goes into the cache before the view receives it.
                        CoachesCache.Instance.AddCoach(cch, true);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<Coach>(cch, retDlg);
                    };
                    this.client.BeginGetFullCoachProfile(coach.Id, Guarded(callback, null, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Loading coaches profile...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                // Null-conditional because retDlg is not checked on entry in this method.
                retDlg?.Invoke(null);
            }
        }

        /// <summary>
        /// Answers from the cache only and never contacts the service. It can only see coaches that
        /// were loaded earlier, for example by GetAllCoachesByMode or GetFullProfile.
        /// </summary>
        public void GetCoachByLogin(string login, Action<Coach> retDlg)
        {
            if (login == null)
                throw new Exception("Null login passed");
            try
            {
                lock (this.syncObj)
                {
                    retDlg.Invoke(CoachesCache.Instance.GetByLogin(login));
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                // So retDlg is invoked on the calling thread in both the success and the failure
                // case.
                retDlg.Invoke(null);
            }
        }

        /// <summary>
        /// isUp picks the direction. The service's bool reply goes to retDlg, and the cache is not
        /// changed here.
        /// </summary>
        public void MoveCoach(Coach coach, bool isUp, Action<bool> retDlg)
        {
            if (coach == null)
                throw new Exception("Null coach passed");
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        bool ret = this.client.EndMoveCoach(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<bool>(ret, retDlg);
                    };
                    // false is the failure value, so to the caller a failed End looks the same as
                    // the service answering false.
                    this.client.BeginMoveCoach(coach.Id, isUp, Guarded(callback, false, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Moving coach ...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(false);
            }
        }

        public void UpdateCoachProfile(Coach coach, Action<bool> retDlg)
        {
            if (coach == null)
                throw new Exception("Null coach passed");
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                        {
                            bool ret = this.client.EndUpdateCoachProfile(res);
                            CoachesModuleEnv.Instance.CoachesMainViewModel.
                                ResponseEndWait<bool>(ret, retDlg);
                        };
                    // The cache takes the edited coach before the request is sent. It is not
                    // restored if the update fails or the service returns false.
                    CoachesCache.Instance.AddCoach(coach, true);
                    this.client.BeginUpdateCoachProfile(coach, Guarded(callback, false, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Updating coach ...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(false);
            }
        }

        public void InserCoach(Coach coach, Action<int> retDlg)
        {
            if (coach == null)
                throw new Exception("Null coach passed");
            try
            {
                // Duplicate logins are checked against the cache only, before the lock is taken. A
                // match throws into the catch below, which shows the message and returns -1
                // without calling the service.
                if (CoachesCache.Instance.GetByLogin(coach.Login) != null)
                    throw new Exception("Coach with the same login has already been registered");
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        // The id from the service is passed on unchanged, and the new coach is not
                        // added to the cache here.
                        int id = this.client.EndAddCoach(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<int>(id, retDlg);
                    };
                    this.client.BeginAddCoach(coach, Guarded(callback, -1, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Adding coach ...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(-1);
            }
        }

        public void RemoveCoach(int id, Action<bool> retDlg)
        {
            // Outside the try block, so a negative id throws to the caller. Zero is accepted.
            if (id < 0)
                throw new Exception("Invalid coach id passed");
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                        {
                            bool ret = this.client.EndRemoveCoach(res);
                            // The cache entry is removed only when the service confirms the
                            // removal. A false reply or a failed End leaves the cache as it was.
                            if (ret)
                                CoachesCache.Instance.RemoveCoach(id);
                            CoachesModuleEnv.Instance.CoachesMainViewModel.
                                ResponseEndWait<bool>(ret, retDlg);
                        };
                    this.client.BeginRemoveCoach(id, Guarded(callback, false, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Removing coach ...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(false);
            }
        }

        /// <summary>
        /// The four lookup lists (game types, stake levels, year ranges, pricing types) share one
        /// shape: the reply goes straight to retDlg, nothing is cached, and null is the failure
        /// value.
        /// </summary>
        public void GetAllGameTypes(Action<GameType[]> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        GameType[] ret = this.client.EndGetAllGameTypes(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<GameType[]>(ret, retDlg);
                    };
                    this.client.BeginGetAllGameTypes(Guarded(callback, null, retDlg), null);
                    // An empty text is passed as the wait message for these lookups.
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(null);
            }
        }

        /// <summary>
        /// Blocking call: the calling thread waits for the reply while holding syncObj, so other
        /// methods here that take the lock wait as well. On failure, the error is shown and null is
        /// returned.
        /// </summary>
        public GameType GetGameTypeById(int id)
        {
            try
            {
                lock (this.syncObj)
                {
                    return this.client.GetGameTypeById(id);
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return null;
            }
        }

        public void GetAllStakeLevels(Action<StakeLevel[]> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        StakeLevel[] ret = this.client.EndGetAllStakeLevels(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<StakeLevel[]>(ret, retDlg);
                    };
                    this.client.BeginGetAllStakeLevels(Guarded(callback, null, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(null);
            }
        }

        /// <summary>
        /// Same blocking pattern as GetGameTypeById, for a stake level.
        /// </summary>
        public StakeLevel GetStakeLevelById(int id)
        {
            try
            {
                lock (this.syncObj)
                {
                    return this.client.GetStakeLevelById(id);
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return null;
            }
        }

        public void GetAllYearsCoaching(Action<YearsCoachingRange[]> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        YearsCoachingRange[] ret = this.client.EndGetAllYearsCoaching(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<YearsCoachingRange[]>(ret, retDlg);
                    };
                    this.client.BeginGetAllYearsCoaching(Guarded(callback, null, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(null);
            }
        }

        /// <summary>
        /// Same blocking pattern, for a years-coaching range; null means the call failed.
        /// </summary>
        public YearsCoachingRange GetYearsCoachingById(int id)
        {
            try
            {
                lock (this.syncObj)
                {
                    return this.client.GetYearsCoachingById(id);
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return null;
            }
        }

        public void GetAllPricingTypes(Action<PricingType[]> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        PricingType[] ret = this.client.EndGetAllPricingTypes(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<PricingType[]>(ret, retDlg);
                    };
                    this.client.BeginGetAllPricingTypes(Guarded(callback, null, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(null);
            }
        }

        /// <summary>
        /// Same blocking pattern, for a pricing type; null means the call failed.
        /// </summary>
        public PricingType GetPricingTypeById(int id)
        {
            try
            {
                lock (this.syncObj)
                {
                    return this.client.GetPricingTypeById(id);
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return null;
            }
        }

        /// <summary>
        /// appst is sent as the new approval state for coach.Id. The cached coach is not updated,
        /// so it keeps its old state until it is reloaded.
        /// </summary>
        public void SetApprovement(Coach coach, bool appst, Action<bool> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        bool ret = this.client.EndSetApprovement(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<bool>(ret, retDlg);
                    };
                    this.client.BeginSetApprovement(coach.Id, appst, Guarded(callback, false, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Changing approvement...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(false);
            }
        }

        public void AddFeedback(CoachFeedback coachFeedback, Action<int> retDlg)
        {
            // If either argument is null, the method returns without a request, a wait message or
            // a callback.
            if (retDlg == null || coachFeedback == null)
                return;
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        // -1 is the failure value from Guarded. Any value the service returns is
                        // passed on unchanged, and the cache is not touched.
                        int ret = this.client.EndAddFeedBack(res);
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<int>(ret, retDlg);
                    };
                    this.client.BeginAddFeedBack(coachFeedback, Guarded(callback, -1, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Adding review...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(-1);
            }
        }

        public void ProcessArticle(CoachArticle coachArticle, Action<int> retDlg)
        {
            // Null arguments end the call silently, as in AddFeedback.
            if (coachArticle == null || retDlg== null)
                return;
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        int ret = this.client.EndAddArticle(res);
                        // -1 is taken as the service's failure reply, and any other value as the
                        // new article id. Example: a cached coach with 2 articles and a reply of
                        // 17 gives the article Id 17 and the coach 3 articles.
                        if (ret != -1)
                        {
                            coachArticle.Id = ret;
                            Coach coach = CoachesCache.Instance.GetCachedCoach(coachArticle.IdCoach);
                            if (coach != null)
                            {
                                // Arrays have a fixed length, so the articles are copied into a
                                // list, extended, and turned into a new array that replaces the
                                // property.
                                List<CoachArticle> articles = new List<CoachArticle>(coach.CoachArticles);
                                articles.Add(coachArticle);
                                coach.CoachArticles = articles.ToArray();
                            }
                        }
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<int>(ret, retDlg);
                    };
                    this.client.BeginAddArticle(coachArticle, Guarded(callback, -1, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Adding article...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(-1);
            }
        }

        /// <summary>
        /// Fire and forget: true means only that the request was started. The server's answer
        /// arrives later and is never returned to the caller.
        /// </summary>
        public bool UpdateClicks(List<ClickInfo> clicks)
        {
            if (clicks == null)
                return false;
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        try
                        {
                            // A false reply is shown from the callback thread. An exception there
                            // is only logged, with no message box and no delegate to notify.
                            if(!this.client.EndUpdateClicks(res))
                                System.Windows.Forms.MessageBox.Show("Error updating user clicks on server");
                        }
                        catch (Exception exc)
                        {
                            Logger.Instance.Write(exc.Message);
                        }
                    };
                    // No WaitForResponse call follows, so no wait message is shown for this
                    // request.
                    this.client.BeginUpdateClicks(clicks.ToArray(), callback, null);
                }
                return true;
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                return false;
            }
        }

        public void AddVideo(CoachVideo coachVideo, Action<int> retDlg)
        {
            if (coachVideo == null || retDlg == null)
                return;
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        int ret = this.client.EndAddVideo(res);
                        // Same merge as ProcessArticle, applied to the cached coach's video array.
                        // The video's Id is set only when the reply is not -1.
                        if (ret != -1)
                        {
                            coachVideo.Id = ret;
                            Coach coach = CoachesCache.Instance.GetCachedCoach(coachVideo.IdCoach);
                            if (coach != null)
                            {
                                List<CoachVideo> videos = new List<CoachVideo>(coach.CoachVideos);
                                videos.Add(coachVideo);
                                coach.CoachVideos = videos.ToArray();
                            }
                        }
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<int>(ret, retDlg);
                    };
                    this.client.BeginAddVideo(coachVideo, Guarded(callback, -1, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Adding video...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(-1);
            }
        }

        /// <summary>
        /// Unlike AddVideo, this method has no entry check on vid or retDlg.
        /// </summary>
        public void DeleteVideo(CoachVideo vid, Action<bool> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        bool ret = this.client.EndDeleteVideo(res);
                        if (ret)
                        {
                            Coach coach = CoachesCache.Instance.GetCachedCoach(vid.IdCoach);
                            // An empty video array is replaced by a new empty one. Otherwise,
                            // every video whose Id equals vid.Id is dropped. Example: Ids 3, 5, 8
                            // with vid.Id 5 leave 3, 8.
                            if (coach != null && coach.CoachVideos.Length < 1)
                                coach.CoachVideos = new List<CoachVideo>().ToArray();
                            else if (coach != null)
                            {
                                // The capacity is only a starting size. The list still grows if no
                                // video matches and all of them are kept.
                                List<CoachVideo> videos = new List<CoachVideo>(
                                    coach.CoachVideos.Length - 1);
                                foreach (CoachVideo coachVideo in coach.CoachVideos)
                                    if (coachVideo.Id != vid.Id)
                                        videos.Add(coachVideo);
                                coach.CoachVideos = videos.ToArray();
                            }
                        }
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<bool>(ret, retDlg);
                    };
                    this.client.BeginDeleteVideo(vid.Id, Guarded(callback, false, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Deleting video...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(false);
            }
        }

        public void DeleteArticle(CoachArticle art, Action<bool> retDlg)
        {
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                    {
                        bool ret = this.client.EndDeleteArticle(res);
                        if (ret)
                        {
                            Coach coach = CoachesCache.Instance.GetCachedCoach(art.IdCoach);
                            if (coach != null)
                            {
                                // Same filter as DeleteVideo but without the empty-array branch.
                                // An id that matches nothing leaves the same items in a new array.
                                List<CoachArticle> articles = new List<CoachArticle>(
                                    coach.CoachArticles.Length);
                                foreach (CoachArticle coachArticle in coach.CoachArticles)
                                    if (coachArticle.Id != art.Id)
                                        articles.Add(coachArticle);
                                coach.CoachArticles = articles.ToArray();
                            }
                        }
                        CoachesModuleEnv.Instance.CoachesMainViewModel.
                            ResponseEndWait<bool>(ret, retDlg);
                    };
                    this.client.BeginDeleteArticle(art.Id, Guarded(callback, false, retDlg), null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse("Deleting article...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                retDlg.Invoke(false);
            }
        }

        /// <summary>
        /// Static data is not cached here. It goes straight to retDlg.
        /// </summary>
        public void GetAllStaticData(Action<StaticData> retDlg)
        {
            if (retDlg == null)
                return;
            try
            {
                lock (this.syncObj)
                {
                    AsyncCallback callback = (res) =>
                        {
                            // Handled inline like GetAllCoachesByMode, so a failed End gives the
                            // caller null instead of throwing on the callback thread.
                            try
                            {
                                StaticData data = this.client.EndGetAllStaticData(res);
                                CoachesModuleEnv.Instance.CoachesMainViewModel.
                                    ResponseEndWait<StaticData>(data, retDlg);
                            }
                            catch (Exception exc)
                            {
                                Logger.Instance.Write(exc.Message);
                                CoachesModuleEnv.Instance.CoachesMainViewModel.ResponseEndWait<StaticData>(null, retDlg);
                            }
                        };
                    this.client.BeginGetAllStaticData(callback, null);
                    CoachesModuleEnv.Instance.CoachesMainViewModel.WaitForResponse(
                        "Loading static data ...");
                }
            }
            catch (Exception exc)
            {
                Logger.Instance.Write(exc.Message);
                System.Windows.Forms.MessageBox.Show(exc.Message);
                // Reached only if starting the request fails, so retDlg runs on the calling
                // thread.
                retDlg.Invoke(null);
            }
        }
    }
}
