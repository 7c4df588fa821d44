/*
 * Declares the qualifier names that go with data warehouse actions. Each member is mapped through
 * EnumMember to its wire text, so DataContractSerializer reads and writes that text rather than
 * the number. Every text is the member name in lower case with nothing between the words, as
 * PartlyCloudy to "partlycloudy".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// Qualifier names of an action, written in lower case; QualifierJsonConverter joins a name and its value as "name:value".
    /// </summary>
    [DataContract]
    public enum ActionQualifierName
    {
        /// <summary>
        /// No member maps to an empty string, so Artificial, at position 0, is the default value.
        /// An unset qualifier name therefore reads as Artificial and is written as "artificial".
        /// </summary>
        [EnumMember(Value = "artificial")] Artificial,
        [EnumMember(Value = "bad")] Bad,
        [EnumMember(Value = "blocked")] Blocked,
        [EnumMember(Value = "cardred")] CardRed,
        [EnumMember(Value = "cardyellow")] CardYellow,
        [EnumMember(Value = "clouds")] Clouds,
        [EnumMember(Value = "confirmed")] Confirmed,
        /// <summary>
        /// Corner and Corners are separate members with separate wire texts, and "corners" is never
        /// read as Corner.
        /// </summary>
        [EnumMember(Value = "corner")] Corner,
        [EnumMember(Value = "corners")] Corners,
        [EnumMember(Value = "drinksbreak")] DrinksBreak,
        [EnumMember(Value = "early")] Early,
        [EnumMember(Value = "endearly")] EndEarly,
        [EnumMember(Value = "equipment")] Equipment,
        [EnumMember(Value = "excellent")] Excellent,
        [EnumMember(Value = "extratime")] ExtraTime,
        [EnumMember(Value = "fog")] Fog,
        [EnumMember(Value = "from")] From,
        [EnumMember(Value = "frozen")] Frozen,
        [EnumMember(Value = "goal")] Goal,
        [EnumMember(Value = "goalmouth")] GoalMouth,
        [EnumMember(Value = "indoor")] Indoor,
        [EnumMember(Value = "medical")] Medical,
        [EnumMember(Value = "mistakenidentity")] MistakenIdentity,
        [EnumMember(Value = "noassist")] NoAssist,
        [EnumMember(Value = "offtarget")] OffTarget,
        [EnumMember(Value = "officialslate")] OfficialsLate,
        [EnumMember(Value = "ontarget")] OnTarget,
        /// <summary>
        /// Members are numbered by declaration order, with no explicit values: Outcome is 27,
        /// counting from Artificial at 0. Inserting a member in its alphabetical place shifts the
        /// numbers of every later member, but their wire texts stay the same.
        /// </summary>
        [EnumMember(Value = "outcome")] Outcome,
        [EnumMember(Value = "partlycloudy")] PartlyCloudy,
        [EnumMember(Value = "penalty")] Penalty,
        [EnumMember(Value = "penaltykick")] PenaltyKick,
        [EnumMember(Value = "prevgame")] PrevGame,
        [EnumMember(Value = "rain")] Rain,
        [EnumMember(Value = "regular")] Regular,
        [EnumMember(Value = "score")] Score,
        [EnumMember(Value = "secondyellow")] SecondYellow,
        [EnumMember(Value = "snow")] Snow,
        [EnumMember(Value = "spectator")] Spectator,
        [EnumMember(Value = "startgame")] StartGame,
        [EnumMember(Value = "sun")] Sun,
        [EnumMember(Value = "teamlate")] TeamLate,
        [EnumMember(Value = "teamofficial")] TeamOfficial,
        [EnumMember(Value = "time")] Time,
        [EnumMember(Value = "unknown")] Unknown,
        [EnumMember(Value = "var")] Var,
        [EnumMember(Value = "varreason")] VarReason,
        [EnumMember(Value = "venue")] Venue,
        [EnumMember(Value = "violence")] Violence,
        [EnumMember(Value = "wasowngoal")] WasOwnGoal,
        [EnumMember(Value = "weather")] Weather,
        [EnumMember(Value = "wetfast")] WetFast,
        [EnumMember(Value = "wetslow")] WetSlow,
        /// <summary>
        /// A member added without an EnumMember attribute is not part of this data contract, so
        /// DataContractSerializer rejects that value.
        /// </summary>
        [EnumMember(Value = "windy")] Windy
    }
}
