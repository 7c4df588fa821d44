using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    /// <summary>
    /// The in-venue feed message types a client can ask for in its parameters message; the wire
    /// values are the names the messages' MessageType attributes carry.
    /// </summary>
    [DataContract]
    public enum MessageType
    {
        [EnumMember(Value = "action")] Action,
        [EnumMember(Value = "boxScore")] BoxScore,
        [EnumMember(Value = "competitionStatistics")] CompetitionStatistics,
        [EnumMember(Value = "events")] Events,
        [EnumMember(Value = "matchInformation")] MatchInformation,
        [EnumMember(Value = "officials")] Officials,
        [EnumMember(Value = "playByPlay")] PlayByPlay,
        [EnumMember(Value = "schedule")] Schedule,
        [EnumMember(Value = "setup")] Setup,
        [EnumMember(Value = "standings")] Standings,
        [EnumMember(Value = "status")] Status,
        [EnumMember(Value = "summary")] Summary,
        [EnumMember(Value = "teams")] Teams
    }
}
