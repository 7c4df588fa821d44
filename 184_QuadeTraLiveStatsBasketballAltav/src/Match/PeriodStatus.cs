using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    [DataContract]
    public enum PeriodStatus
    {
        /// <summary>
        /// Declared order follows the life of a period, from Pending to Confirmed.
        /// </summary>
        [EnumMember]
        Pending,

        [EnumMember]
        InProgress,

        [EnumMember]
        Finished,

        [EnumMember]
        Confirmed
    }
}
