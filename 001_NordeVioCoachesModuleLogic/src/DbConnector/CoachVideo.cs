using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// a video of a coach (data contract of the coaches web service).
    /// </summary>
    [DataContract]
    internal class CoachVideo
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int IdCoach { get; set; }
        [DataMember] public string Title { get; set; }
        [DataMember] public string Url { get; set; }

        public override string ToString()
        {
            return this.Title;
        }
    }
}
