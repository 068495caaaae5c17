// Stand-in for the coaches web service (http://coaches.example/CoachesWebService.svc, a host that can't be reached):
// a WCF service over BasicHttpBinding on this machine that keeps coaches, articles, videos, feedback and clicks in
// memory and answers every operation of the client's contract (DbConnector.ICoachesWebService). It starts with the
// look-up lists and one administrator account (login "admin", password "admin"); everything else is registered
// through the service. Written from the calls of NordeVio.CoachesModule.Logic.CoachesModuleManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using DbConnector;

namespace CoachesServiceStub
{
    /// <summary>
    /// The service side of DbConnector.ICoachesWebService: the same operations, parameters and names, answered
    /// synchronously (the client's BeginX/EndX is the operation X).
    /// </summary>
    [ServiceContract(Name = "ICoachesWebService")]
    internal interface ICoachesWebServiceHost
    {
        [OperationContract] Coach Login(string login, string password);
        [OperationContract] Coach[] GetAllCoachesByMode(bool isAdminMode, bool fullData);
        [OperationContract] Coach GetFullCoachProfile(int id);
        [OperationContract] bool MoveCoach(int id, bool isUp);
        [OperationContract] bool UpdateCoachProfile(Coach coach);
        [OperationContract] int AddCoach(Coach coach);
        [OperationContract] bool RemoveCoach(int id);
        [OperationContract] GameType[] GetAllGameTypes();
        [OperationContract] GameType GetGameTypeById(int id);
        [OperationContract] StakeLevel[] GetAllStakeLevels();
        [OperationContract] StakeLevel GetStakeLevelById(int id);
        [OperationContract] YearsCoachingRange[] GetAllYearsCoaching();
        [OperationContract] YearsCoachingRange GetYearsCoachingById(int id);
        [OperationContract] PricingType[] GetAllPricingTypes();
        [OperationContract] PricingType GetPricingTypeById(int id);
        [OperationContract] bool SetApprovement(int id, bool approved);
        [OperationContract] int AddFeedBack(CoachFeedback feedback);
        [OperationContract] int AddArticle(CoachArticle article);
        [OperationContract] bool UpdateClicks(ClickInfo[] clicks);
        [OperationContract] int AddVideo(CoachVideo video);
        [OperationContract] bool DeleteVideo(int id);
        [OperationContract] bool DeleteArticle(int id);
        [OperationContract] StaticData GetAllStaticData();
    }

    /// <summary>
    /// One instance serves every call, one call at a time. Coaches are kept in the order the list shows them; a new
    /// coach is not approved, and the user mode lists only approved coaches.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    internal class CoachesWebService : ICoachesWebServiceHost
    {
        private readonly List<Coach> coaches = new List<Coach>();
        private readonly List<CoachArticle> articles = new List<CoachArticle>();
        private readonly List<CoachVideo> videos = new List<CoachVideo>();
        private readonly List<CoachFeedback> feedbacks = new List<CoachFeedback>();
        private readonly GameType[] gameTypes =
        {
            new GameType { Id = 1, Name = "No-limit Hold'em cash" }, new GameType { Id = 2, Name = "Pot-limit Omaha" },
            new GameType { Id = 3, Name = "Tournaments" }
        };
        private readonly StakeLevel[] stakeLevels =
        {
            new StakeLevel { Id = 1, Name = "Micro" }, new StakeLevel { Id = 2, Name = "Low" },
            new StakeLevel { Id = 3, Name = "Middle" }, new StakeLevel { Id = 4, Name = "High" }
        };
        private readonly YearsCoachingRange[] yearsCoaching =
        {
            new YearsCoachingRange { Id = 1, Name = "Less than a year" }, new YearsCoachingRange { Id = 2, Name = "1 to 3 years" },
            new YearsCoachingRange { Id = 3, Name = "More than 3 years" }
        };
        private readonly PricingType[] pricingTypes =
        {
            new PricingType { Id = 1, Name = "Per hour" }, new PricingType { Id = 2, Name = "Per session" },
            new PricingType { Id = 3, Name = "Share of winnings" }
        };
        private int lastId;

        public CoachesWebService()
        {
            this.coaches.Add(new Coach { Id = ++this.lastId, Login = "admin", Password = "admin", Name = "Administrator", IsAdmin = true });
        }

        /// <summary>Opens the service at the address, e.g. http://127.0.0.1:8731/CoachesWebService.svc.</summary>
        public static ServiceHost Start(string address)
        {
            ServiceHost host = new ServiceHost(new CoachesWebService(), new Uri(address));
            host.AddServiceEndpoint(typeof(ICoachesWebServiceHost),
                new BasicHttpBinding { MaxReceivedMessageSize = 104857600, MaxBufferSize = 104857600 }, "");
            host.Open();
            return host;
        }

        public Coach Login(string login, string password)
        {
            return Out(this.coaches.FirstOrDefault(c => c.Login == login && c.Password == password), false);
        }

        public Coach[] GetAllCoachesByMode(bool isAdminMode, bool fullData)
        {
            return this.coaches.Where(c => isAdminMode || c.IsApproved).Select(c => Out(c, fullData)).ToArray();
        }

        public Coach GetFullCoachProfile(int id)
        {
            return Out(this.Find(id), true);
        }

        public bool MoveCoach(int id, bool isUp)
        {
            int from = this.coaches.FindIndex(c => c.Id == id);
            int to = isUp ? from - 1 : from + 1;
            if (from < 0 || to < 0 || to >= this.coaches.Count)
                return false;
            Coach coach = this.coaches[from];
            this.coaches[from] = this.coaches[to];
            this.coaches[to] = coach;
            return true;
        }

        public bool UpdateCoachProfile(Coach coach)
        {
            Coach stored = coach == null ? null : this.Find(coach.Id);
            if (stored == null || string.IsNullOrEmpty(coach.Login) || this.coaches.Any(c => c.Login == coach.Login && c != stored))
                return false;
            stored.Login = coach.Login;
            if (!string.IsNullOrEmpty(coach.Password))
                stored.Password = coach.Password;
            stored.Name = coach.Name;
            stored.Description = coach.Description;
            stored.IdGameType = coach.IdGameType;
            stored.IdStakeLevel = coach.IdStakeLevel;
            stored.IdYearsCoaching = coach.IdYearsCoaching;
            stored.IdPricingType = coach.IdPricingType;
            return true;
        }

        public int AddCoach(Coach coach)
        {
            if (coach == null || string.IsNullOrEmpty(coach.Login) || this.coaches.Any(c => c.Login == coach.Login))
                return -1;
            Coach stored = Out(coach, false);
            stored.Id = ++this.lastId;
            stored.Password = coach.Password;
            stored.IsAdmin = false;
            stored.IsApproved = false;
            stored.Clicks = 0;
            this.coaches.Add(stored);
            return stored.Id;
        }

        public bool RemoveCoach(int id)
        {
            if (this.coaches.RemoveAll(c => c.Id == id) == 0)
                return false;
            this.articles.RemoveAll(a => a.IdCoach == id);
            this.videos.RemoveAll(v => v.IdCoach == id);
            this.feedbacks.RemoveAll(f => f.IdCoach == id);
            return true;
        }

        public GameType[] GetAllGameTypes() { return this.gameTypes; }
        public GameType GetGameTypeById(int id) { return this.gameTypes.FirstOrDefault(x => x.Id == id); }
        public StakeLevel[] GetAllStakeLevels() { return this.stakeLevels; }
        public StakeLevel GetStakeLevelById(int id) { return this.stakeLevels.FirstOrDefault(x => x.Id == id); }
        public YearsCoachingRange[] GetAllYearsCoaching() { return this.yearsCoaching; }
        public YearsCoachingRange GetYearsCoachingById(int id) { return this.yearsCoaching.FirstOrDefault(x => x.Id == id); }
        public PricingType[] GetAllPricingTypes() { return this.pricingTypes; }
        public PricingType GetPricingTypeById(int id) { return this.pricingTypes.FirstOrDefault(x => x.Id == id); }

        public StaticData GetAllStaticData()
        {
            return new StaticData
            {
                GameTypes = this.gameTypes, StakeLevels = this.stakeLevels,
                YearsCoachingRanges = this.yearsCoaching, PricingTypes = this.pricingTypes
            };
        }

        public bool SetApprovement(int id, bool approved)
        {
            Coach stored = this.Find(id);
            if (stored == null)
                return false;
            stored.IsApproved = approved;
            return true;
        }

        public int AddFeedBack(CoachFeedback feedback)
        {
            if (feedback == null || this.Find(feedback.IdCoach) == null)
                return -1;
            this.feedbacks.Add(new CoachFeedback { Id = ++this.lastId, IdCoach = feedback.IdCoach, Text = feedback.Text });
            return this.lastId;
        }

        public int AddArticle(CoachArticle article)
        {
            if (article == null || this.Find(article.IdCoach) == null)
                return -1;
            this.articles.Add(new CoachArticle { Id = ++this.lastId, IdCoach = article.IdCoach, Title = article.Title, Text = article.Text });
            return this.lastId;
        }

        public int AddVideo(CoachVideo video)
        {
            if (video == null || this.Find(video.IdCoach) == null)
                return -1;
            this.videos.Add(new CoachVideo { Id = ++this.lastId, IdCoach = video.IdCoach, Title = video.Title, Url = video.Url });
            return this.lastId;
        }

        public bool DeleteVideo(int id)
        {
            return this.videos.RemoveAll(v => v.Id == id) > 0;
        }

        public bool DeleteArticle(int id)
        {
            return this.articles.RemoveAll(a => a.Id == id) > 0;
        }

        /// <summary>Counts each click on its coach; false when a click names no known coach.</summary>
        public bool UpdateClicks(ClickInfo[] clicks)
        {
            bool allKnown = clicks != null;
            foreach (ClickInfo click in clicks ?? new ClickInfo[0])
            {
                Coach stored = this.Find(click.IdCoach);
                if (stored == null)
                    allKnown = false;
                else
                    stored.Clicks++;
            }
            return allKnown;
        }

        private Coach Find(int id)
        {
            return this.coaches.FirstOrDefault(c => c.Id == id);
        }

        // What the service sends of a coach: never the password; the articles, videos and feedback only in full.
        private Coach Out(Coach c, bool full)
        {
            if (c == null)
                return null;
            return new Coach
            {
                Id = c.Id, Login = c.Login, Name = c.Name, Description = c.Description, IsAdmin = c.IsAdmin,
                IsApproved = c.IsApproved, IdGameType = c.IdGameType, IdStakeLevel = c.IdStakeLevel,
                IdYearsCoaching = c.IdYearsCoaching, IdPricingType = c.IdPricingType, Clicks = c.Clicks,
                CoachArticles = full ? this.articles.Where(a => a.IdCoach == c.Id).ToArray() : new CoachArticle[0],
                CoachVideos = full ? this.videos.Where(v => v.IdCoach == c.Id).ToArray() : new CoachVideo[0],
                CoachFeedbacks = full ? this.feedbacks.Where(f => f.IdCoach == c.Id).ToArray() : new CoachFeedback[0]
            };
        }
    }
}
