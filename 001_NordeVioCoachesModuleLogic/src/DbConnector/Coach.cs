using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// A coach as the coaches web service sends it. A coach in a list comes without articles, videos and feedback
    /// (empty arrays); a full profile holds them. The password is only sent to the service, never back.
    /// </summary>
    [DataContract]
    internal class Coach
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Login { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public bool IsAdmin { get; set; }
        [DataMember] public bool IsApproved { get; set; }
        [DataMember] public int IdGameType { get; set; }
        [DataMember] public int IdStakeLevel { get; set; }
        [DataMember] public int IdYearsCoaching { get; set; }
        [DataMember] public int IdPricingType { get; set; }
        [DataMember] public int Clicks { get; set; }
        [DataMember] public CoachArticle[] CoachArticles { get; set; }
        [DataMember] public CoachVideo[] CoachVideos { get; set; }
        [DataMember] public CoachFeedback[] CoachFeedbacks { get; set; }

        public override string ToString()
        {
            return this.Name + " (" + this.Login + ")" + (this.IsApproved ? "" : ", not approved") + ", " + this.Clicks + " clicks";
        }
    }
}
