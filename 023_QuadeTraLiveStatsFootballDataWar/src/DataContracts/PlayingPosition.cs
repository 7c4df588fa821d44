/*
 * Declares player positions with upper-case wire texts that split the member name's words with
 * underscores, as CenterAttackingMidfield to "CENTER_ATTACKING_MIDFIELD". No member maps to an
 * empty string, so the default value is Striker.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// Player positions sent with the teams message; upper-case wire values.
    /// </summary>
    [DataContract]
    public enum PlayingPosition
    {
        [EnumMember(Value = "STRIKER")] Striker,
        [EnumMember(Value = "LEFT_WINGER")] LeftWinger,
        [EnumMember(Value = "RIGHT_WINGER")] RightWinger,
        [EnumMember(Value = "LEFT_FORWARD")] LeftForward,
        [EnumMember(Value = "RIGHT_FORWARD")] RightForward,
        [EnumMember(Value = "CENTER_ATTACKING_MIDFIELD")] CenterAttackingMidfield,
        [EnumMember(Value = "CENTER_DEFENSIVE_MIDFIELD")] CenterDefensiveMidfield,
        [EnumMember(Value = "LEFT_MIDFIELD")] LeftMidfield,
        [EnumMember(Value = "RIGHT_MIDFIELD")] RightMidfield,
        [EnumMember(Value = "CENTER_MIDFIELD")] CenterMidfield,
        [EnumMember(Value = "LEFT_BACK")] LeftBack,
        [EnumMember(Value = "RIGHT_BACK")] RightBack,
        [EnumMember(Value = "RIGHT_WING_BACK")] RightWingBack,
        [EnumMember(Value = "LEFT_WING_BACK")] LeftWingBack,
        [EnumMember(Value = "CENTER_BACK")] CenterBack,
        /// <summary>
        /// GoalKeeper breaks the underscore pattern: its text is "GOALKEEPER", not "GOAL_KEEPER".
        /// </summary>
        [EnumMember(Value = "GOALKEEPER")] GoalKeeper,
        /// <summary>
        /// Forward, Defender and Midfielder are one-word members, so their texts have no
        /// underscore.
        /// </summary>
        [EnumMember(Value = "FORWARD")] Forward,
        [EnumMember(Value = "DEFENDER")] Defender,
        [EnumMember(Value = "MIDFIELDER")] Midfielder
    }
}
