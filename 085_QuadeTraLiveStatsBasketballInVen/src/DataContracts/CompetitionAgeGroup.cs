/*
 * Competition age groups, written and read as uppercase EnumMember text. Unspecified is declared
 * first and so is the default value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum CompetitionAgeGroup
    {
        /// <summary>
        /// Unspecified competition age group.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "JUNIOR")]
        Junior,

        [EnumMember(Value = "SENIOR")]
        Senior,

        [EnumMember(Value = "MASTERS")]
        Masters
    }
}
