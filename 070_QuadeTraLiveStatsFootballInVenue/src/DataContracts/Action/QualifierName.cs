/*
 * Each qualifier name maps to a lower-case wire string through its EnumMember value, with the
 * members in the alphabetical order of those strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
    /// <summary>
    /// Qualifier names of an action, written in lower case.
    /// </summary>
    [DataContract]
    public enum QualifierName
    {
        /// <summary>
        /// Blocked is the zero member, so an unset QualifierName serializes as "blocked"; inserting
        /// a new member shifts the numeric values of every member after it.
        /// </summary>
        [EnumMember(Value = "blocked")] Blocked,
        [EnumMember(Value = "confirmed")] Confirmed,
        [EnumMember(Value = "drinksbreak")] DrinksBreak,
        [EnumMember(Value = "early")] Early,
        [EnumMember(Value = "equipment")] Equipment,
        [EnumMember(Value = "from")] From,
        [EnumMember(Value = "goalmouth")] GoalMouth,
        [EnumMember(Value = "medical")] Medical,
        [EnumMember(Value = "pregame")] PreGame,
        [EnumMember(Value = "spectator")] Spectator,
        [EnumMember(Value = "startgame")] StartGame,
        [EnumMember(Value = "teamlate")] TeamLate,
        [EnumMember(Value = "venue")] Venue,
        [EnumMember(Value = "violence")] Violence,
        [EnumMember(Value = "weather")] Weather
    }
}
