using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    /// <summary>
    /// Represents possible geographic region tiers that a league can have.
    /// </summary>
    [DataContract]
    public enum LeagueGeographicRegion
    {
        /// <summary>
        /// Unspecified is the default when no geographic tier is given.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// A local region.
        /// </summary>
        [EnumMember(Value = "LOCAL")]
        Local,

        /// <summary>
        /// A state or provincial region.
        /// </summary>
        [EnumMember(Value = "STATE")]
        State,

        /// <summary>
        /// A national region, such as a country.
        /// </summary>
        [EnumMember(Value = "NATIONAL")]
        National,

        /// <summary>
        /// An international region.
        /// </summary>
        [EnumMember(Value = "INTERNATIONAL")]
        International,
    }
}
