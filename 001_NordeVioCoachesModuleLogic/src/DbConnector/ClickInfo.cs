using System;
using System.Runtime.Serialization;

namespace DbConnector
{
    /// <summary>
    /// One click of a user on a coach's profile, sent to the coaches web service in batches.
    /// </summary>
    [DataContract]
    internal class ClickInfo
    {
        [DataMember] public int IdCoach { get; set; }
        [DataMember] public DateTime Date { get; set; }
    }
}
