using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// A stake level a coach plays and teaches (look-up list of the coaches web service).
    /// </summary>
    [DataContract]
    internal class StakeLevel
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
