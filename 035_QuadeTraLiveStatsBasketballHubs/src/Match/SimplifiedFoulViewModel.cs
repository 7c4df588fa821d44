/*
 * Defines a foul summary and two enums whose members carry the lowercase or camelCase names
 * written when a data-contract serializer outputs them. The constructor sets all three properties,
 * and each property is written under its DataMember name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public sealed class SimplifiedFoulViewModel
    {
        [DataMember(Name = "type")]
        public SimplifiedFoulType Type { get; set; }
        [DataMember(Name = "freeThrowsCount")]
        public SimplifiedFoulFreeThrowsCount FreeThrowsCount { get; set; }

        [DataMember(Name = "period")]
        public Period Period { get; set; }

        /// <summary>
        /// This is the only constructor, so C# code building the model must supply all three
        /// values.
        /// </summary>
        public SimplifiedFoulViewModel(SimplifiedFoulType type, SimplifiedFoulFreeThrowsCount freeThrowsCount, Period period)
        {
            Type = type;
            FreeThrowsCount = freeThrowsCount;
            Period = period;
        }
    }

    [DataContract]
    public enum SimplifiedFoulFreeThrowsCount
    {
        [EnumMember(Value = "none")]
        None,

        /// <summary>
        /// Cancelled sits before One, so the numeric values don't equal the throw count: One is 2,
        /// Two is 3 and Three is 4.
        /// </summary>
        [EnumMember(Value = "cancelled")]
        Cancelled,

        [EnumMember(Value = "one")]
        One,

        [EnumMember(Value = "two")]
        Two,

        [EnumMember(Value = "three")]
        Three,
    }

    [DataContract]
    public enum SimplifiedFoulType
    {
        [EnumMember(Value = "personal")]
        Personal,

        [EnumMember(Value = "technical")]
        Technical,

        [EnumMember(Value = "unsportsmanlike")]
        Unsportsmanlike,

        [EnumMember(Value = "disqualifying")]
        Disqualifying,

        [EnumMember(Value = "bench")]
        Bench,

        [EnumMember(Value = "coach")]
        Coach,

        [EnumMember(Value = "gameDisqualification")]
        GameDisqualification,

        [EnumMember(Value = "fighting")]
        Fighting,

        [EnumMember(Value = "fightingAccompanyingDelegationMember")]
        FightingAccompanyingDelegationMember,

        /// <summary>
        /// Unknown has the value 9, so an unset SimplifiedFoulType defaults to Personal (0), not
        /// Unknown.
        /// </summary>
        [EnumMember(Value = "unknown")]
        Unknown
    }
}
