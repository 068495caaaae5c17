using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// A review of a coach written by a user (data contract of the coaches web service).
    /// </summary>
    [DataContract]
    internal class CoachFeedback
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int IdCoach { get; set; }
        [DataMember] public string Text { get; set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
