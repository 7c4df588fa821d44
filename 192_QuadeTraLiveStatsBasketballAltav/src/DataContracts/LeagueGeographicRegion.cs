/*
 * Maps the uppercase league region strings, from LOCAL to INTERNATIONAL, onto members for
 * data-contract serialization; Unspecified, member zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum LeagueGeographicRegion
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "LOCAL")]
        Local,

        [EnumMember(Value = "STATE")]
        State,

        [EnumMember(Value = "NATIONAL")]
        National,

        [EnumMember(Value = "INTERNATIONAL")]
        International
    }
}
