using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents the gender to which a competition is used for.
    /// </summary>
    [DataContract]
    public enum CompetitionGender
    {
        /// <summary>
        /// The empty wire value makes Unspecified the default when gender is not supplied.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// For a male competition.
        /// </summary>
        [EnumMember(Value = "MALE")]
        Male,

        /// <summary>
        /// For a female competition.
        /// </summary>
        [EnumMember(Value = "FEMALE")]
        Female,

        /// <summary>
        /// For a competition that has both male and female competition types.
        /// </summary>
        [EnumMember(Value = "MIXED")]
        Mixed,
    }
}
