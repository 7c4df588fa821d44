/*
 * Divides the goal mouth into a grid of two rows, top and bottom, by three columns, left, center
 * and right, for data contracts.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public enum GoalNetSection
    {
        [EnumMember]
        TopLeft,

        [EnumMember]
        TopCenter,

        [EnumMember]
        TopRight,

        [EnumMember]
        BottomLeft,

        [EnumMember]
        BottomCenter,

        [EnumMember]
        BottomRight
    }
}
