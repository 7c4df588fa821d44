/*
 * Enumerates geographic reach from local to international, each serialized as the upper-case
 * string in EnumMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum GeographicRegion
    {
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
