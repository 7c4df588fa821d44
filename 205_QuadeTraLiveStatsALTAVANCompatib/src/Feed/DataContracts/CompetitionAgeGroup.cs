using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the different age groups for a competition.
    /// </summary>
    [DataContract]
    public enum CompetitionAgeGroup
    {
        /// <summary>
        /// The wire values are uppercase, unlike the action enums. An empty value is the default
        /// when the age group is absent.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Less than 18 years of age.
        /// </summary>
        [EnumMember(Value = "JUNIOR")]
        Junior,

        /// <summary>
        /// 18 and over.
        /// </summary>
        [EnumMember(Value = "SENIOR")]
        Senior,

        /// <summary>
        /// More specifically a master age group, 35 and over. This can apply to the athletes of a competition.
        /// </summary>
        [EnumMember(Value = "MASTERS")]
        Masters,
    }
}
