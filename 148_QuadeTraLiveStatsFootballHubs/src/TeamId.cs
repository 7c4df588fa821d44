/*
 * Identifies a team side. The serialized names are None, Team1 and Team2, not the member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs
{
    [DataContract]
    public enum TeamId
    {
        [EnumMember(Value ="None")]
        None,

        [EnumMember(Value = "Team1")]
        TeamOne,

        [EnumMember(Value = "Team2")]
        TeamTwo
    }
}
