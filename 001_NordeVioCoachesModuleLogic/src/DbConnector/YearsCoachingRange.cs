using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// A range of years a coach has been coaching (look-up list of the coaches web service).
    /// </summary>
    [DataContract]
    internal class YearsCoachingRange
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
