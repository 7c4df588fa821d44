/*
 * Data contract enum of the positions a player can be listed at, serialized by member name under
 * the shared namespace.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums
{
    /// <summary>
    /// A player's position; EnumExtensions.ToGenericPosition folds the defense variants into Defenseman.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public enum PlayerPosition
    {
        /// <summary>
        /// No member has an explicit value, so Goalie is 0 and Winger 10; inserting a member
        /// renumbers those after it.
        /// </summary>
        [EnumMember]
        Goalie,

        [EnumMember]
        Defenseman,

        [EnumMember]
        LeftDefense,

        [EnumMember]
        RightDefense,

        [EnumMember]
        DefenseAny,

        [EnumMember]
        AssistantCaptain,

        [EnumMember]
        Center,

        [EnumMember]
        LeftWing,

        [EnumMember]
        RightWing,

        [EnumMember]
        Forward,

        [EnumMember]
        Winger,
    }
}
