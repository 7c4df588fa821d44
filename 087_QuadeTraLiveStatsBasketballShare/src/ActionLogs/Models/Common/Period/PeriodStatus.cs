/*
 * Lists the states a period can be in, marked for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period
{
    [DataContract]
    public enum PeriodStatus : int
    {
        /// <summary>
        /// With no Value set, EnumMember serializes each member by its name, so renaming one
        /// changes the serialized text.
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
