/*
 * League geographic scopes serialized as uppercase EnumMember text, with Unspecified first as the
 * default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public enum LeagueGeographicRegion
    {
        /// <summary>
        /// Unspecified league geographic region.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "LOCAL")]
        Local,

        [EnumMember(Value = "STATE")]
        State,

        [EnumMember(Value = "NATIONAL")]
        National,

        /// <summary>
        /// The trailing comma after the last member is legal in C# and changes nothing.
        /// </summary>
        [EnumMember(Value = "INTERNATIONAL")]
        International,
    }
}
