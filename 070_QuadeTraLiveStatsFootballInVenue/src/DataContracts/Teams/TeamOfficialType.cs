using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams
{
    /// <summary>
    /// Team staff roles, written in upper case.
    /// </summary>
    [DataContract]
    public enum TeamOfficialType
    {
        [EnumMember(Value = "ASSISTANTCOACH")] AssistantCoach,
        [EnumMember(Value = "COACH")] Coach
    }
}
