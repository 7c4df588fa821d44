/*
 * Feed message kinds; Events is serialized as the data-contract value "ev".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Feed.DataContracts
{
    [DataContract]
    public enum MessageType
    {
        [EnumMember(Value = "ev")]
        Events,
    }
}
