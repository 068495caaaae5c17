using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// How a coach prices his lessons (look-up list of the coaches web service).
    /// </summary>
    [DataContract]
    internal class PricingType
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string Name { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
