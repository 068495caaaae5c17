using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// A game a coach teaches (look-up list of the coaches web service).
    /// </summary>
    [DataContract]
    internal class GameType
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
