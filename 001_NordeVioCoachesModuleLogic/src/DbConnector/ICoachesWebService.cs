using System;
using System.ServiceModel;

namespace DbConnector
{
    /// <summary>
    /// Client side of the coaches web service: an async Begin/End pair for each job and four synchronous look-ups.
    /// For an async pair the operation's name is the name without "Begin".
    /// </summary>
    [ServiceContract]
    internal interface ICoachesWebService
    {
        /// <summary>
        /// Each Begin method takes the call's arguments plus a callback and a state object, and the
        /// matching End method returns the result. The End methods carry no OperationContract of
        /// their own.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginLogin(string login, string password, AsyncCallback callback, object state);
        /// <summary>
        /// This is paired with BeginLogin by name, as the operation "Login".
        /// </summary>
        Coach EndLogin(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllCoachesByMode(bool isAdminMode, bool fullData, AsyncCallback callback, object state);
        Coach[] EndGetAllCoachesByMode(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetFullCoachProfile(int id, AsyncCallback callback, object state);
        Coach EndGetFullCoachProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginMoveCoach(int id, bool isUp, AsyncCallback callback, object state);
        bool EndMoveCoach(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUpdateCoachProfile(Coach coach, AsyncCallback callback, object state);
        bool EndUpdateCoachProfile(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddCoach(Coach coach, AsyncCallback callback, object state);
        int EndAddCoach(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginRemoveCoach(int id, AsyncCallback callback, object state);
        bool EndRemoveCoach(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllGameTypes(AsyncCallback callback, object state);
        GameType[] EndGetAllGameTypes(IAsyncResult result);

        /// <summary>
        /// The by-id look-ups are synchronous. A call blocks the calling thread until the service
        /// answers, which is why the window runs them on a worker thread.
        /// </summary>
        [OperationContract]
        GameType GetGameTypeById(int id);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllStakeLevels(AsyncCallback callback, object state);
        StakeLevel[] EndGetAllStakeLevels(IAsyncResult result);

        [OperationContract]
        StakeLevel GetStakeLevelById(int id);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllYearsCoaching(AsyncCallback callback, object state);
        YearsCoachingRange[] EndGetAllYearsCoaching(IAsyncResult result);

        [OperationContract]
        YearsCoachingRange GetYearsCoachingById(int id);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllPricingTypes(AsyncCallback callback, object state);
        PricingType[] EndGetAllPricingTypes(IAsyncResult result);

        [OperationContract]
        PricingType GetPricingTypeById(int id);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginSetApprovement(int id, bool approved, AsyncCallback callback, object state);
        bool EndSetApprovement(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddFeedBack(CoachFeedback feedback, AsyncCallback callback, object state);
        int EndAddFeedBack(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddArticle(CoachArticle article, AsyncCallback callback, object state);
        int EndAddArticle(IAsyncResult result);

        /// <summary>
        /// All the recorded clicks go to the service as one array in a single call.
        /// </summary>
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginUpdateClicks(ClickInfo[] clicks, AsyncCallback callback, object state);
        bool EndUpdateClicks(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAddVideo(CoachVideo video, AsyncCallback callback, object state);
        int EndAddVideo(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDeleteVideo(int id, AsyncCallback callback, object state);
        bool EndDeleteVideo(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginDeleteArticle(int id, AsyncCallback callback, object state);
        bool EndDeleteArticle(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginGetAllStaticData(AsyncCallback callback, object state);
        StaticData EndGetAllStaticData(IAsyncResult result);
    }
}
