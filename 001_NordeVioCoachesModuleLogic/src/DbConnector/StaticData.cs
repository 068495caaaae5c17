using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// The four look-up lists of the coaches web service in one answer.
    /// </summary>
    [DataContract]
    internal class StaticData
    {
        [DataMember] public GameType[] GameTypes { get; set; }
        [DataMember] public StakeLevel[] StakeLevels { get; set; }
        [DataMember] public YearsCoachingRange[] YearsCoachingRanges { get; set; }
        [DataMember] public PricingType[] PricingTypes { get; set; }
    }
}
