/*
 * Names action subtypes and state words, each tied by its EnumMember value to the string the feed
 * carries. Every member has an explicit number from 0 to 46, so integers stay put if members are
 * moved. The strings here are mostly lowercase, and some names also appear in ActionQualifier with
 * different string casing.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ActionSubType
    {
        /// <summary>
        /// None is 0 and is what an unassigned ActionSubType holds.
        /// </summary>
        [EnumMember(Value = "")]
        None = 0,

        [EnumMember(Value = "start")]
        Start = 1,

        [EnumMember(Value = "sanction")]
        Sanction = 2,

        [EnumMember(Value = "sanctionType")]
        SanctionType = 3,

        /// <summary>
        /// The card subtypes use bare strings such as "yellowCard", while ActionQualifier carries
        /// the same cards as "sanctionType:yellowCard".
        /// </summary>
        [EnumMember(Value = "yellowCard")]
        YellowCard = 4,

        [EnumMember(Value = "redCard")]
        RedCard = 5,

        [EnumMember(Value = "yellowRedCard")]
        YellowRedCard = 6,

        [EnumMember(Value = "end")]
        End = 7,

        [EnumMember(Value = "error")]
        Error = 8,

        [EnumMember(Value = "in")]
        In = 9,

        [EnumMember(Value = "over")]
        Over = 10,

        [EnumMember(Value = "afterRally")]
        AfterRally = 11,

        [EnumMember(Value = "duringRally")]
        DuringRally = 12,

        [EnumMember(Value = "officialInjury")]
        OfficialInjury = 13,

        [EnumMember(Value = "playerInjury")]
        PlayerInjury = 14,

        [EnumMember(Value = "staffInjury")]
        StaffInjury = 15,

        [EnumMember(Value = "ace")]
        Ace = 16,

        [EnumMember(Value = "attack")]
        Attack = 17,

        [EnumMember(Value = "block")]
        Block = 18,

        [EnumMember(Value = "player")]
        Player = 19,

        [EnumMember(Value = "staff")]
        Staff = 20,

        [EnumMember(Value = "team")]
        Team = 21,

        [EnumMember(Value = "out")]
        Out = 22,

        [EnumMember(Value = "facultative")]
        Facultative = 23,

        [EnumMember(Value = "media")]
        Media = 24,

        [EnumMember(Value = "technical")]
        Technical = 25,

        /// <summary>
        /// "firstball", "firsttransition" and "transition" are lowercase here, while
        /// ActionQualifier writes the first two as "firstBall" and "firstTransition".
        /// </summary>
        [EnumMember(Value = "firstball")]
        FirstBall = 26,
        
        [EnumMember(Value = "firsttransition")]
        FirstTransition = 27,

        [EnumMember(Value = "transition")]
        Transition = 28,

        [EnumMember(Value = "delayed")]
        Delayed = 29,
        
        /// <summary>
        /// Members 29 to 46 carry state-like words. As everywhere in this enum, the serialized text
        /// is the EnumMember value, so "inprogress" is what appears, not "InProgress".
        /// </summary>
        [EnumMember(Value = "loaded")]
        Loaded = 30,
        
        [EnumMember(Value = "ready")]
        Ready = 31,
        
        [EnumMember(Value = "inprogress")]
        InProgress = 32,
        
        [EnumMember(Value = "gamedsetbreak")]
        GameSetBreak = 33,
        
        [EnumMember(Value = "interrupted")]
        Interrupted = 34,

        [EnumMember(Value = "cancelled")]
        Cancelled = 35,

        [EnumMember(Value = "abandoned")]
        Abandoned = 36,

        [EnumMember(Value = "rescheduled")]
        Rescheduled = 37,

        [EnumMember(Value = "finished")]
        Finished = 38,

        [EnumMember(Value = "protested")]
        Protested = 39,

        [EnumMember(Value = "complete")]
        Complete = 40,

        [EnumMember(Value = "pending")]
        Pending = 41,

        [EnumMember(Value = "started")]
        Started = 42,

        [EnumMember(Value = "ended")]
        Ended = 43,

        [EnumMember(Value = "confirmed")]
        Confirmed = 44,

        [EnumMember(Value = "unreliable")]
        Unreliable = 45,

        /// <summary>
        /// Reliable is the last value, 46; a new member needs a number above it to keep existing
        /// integers unchanged.
        /// </summary>
        [EnumMember(Value = "reliable")]
        Reliable = 46,
    }
}
