/*
 * Scoreboard page kinds, serialized through EnumMember as the lower-case strings none, players,
 * teams and leaders.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
    [DataContract]
    public enum ScoreboardPage
    {
        [EnumMember(Value = "none")] None,
        [EnumMember(Value = "players")] Players,
        [EnumMember(Value = "teams")] Teams,
        [EnumMember(Value = "leaders")] Leaders
    }
}
