using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// an article a coach wrote (data contract of the coaches web service).
    /// </summary>
    [DataContract]
    internal class CoachArticle
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int IdCoach { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Text { get; set; }

        public override string ToString()
        {
            return this.Title;
        }
    }
}
