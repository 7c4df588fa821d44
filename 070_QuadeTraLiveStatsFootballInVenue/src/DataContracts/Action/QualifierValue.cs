/*
 * Each qualifier value, such as a body part or a goal mouth zone, maps to a lower-case wire string
 * through its EnumMember value, listed in alphabetical order of those strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
    /// <summary>
    /// Qualifier values of an action (body part, goal mouth zone), written in lower case.
    /// </summary>
    [DataContract]
    public enum QualifierValue
    {
        /// <summary>
        /// Head is the zero member, so an unset QualifierValue serializes as "head"; inserting a
        /// new member shifts the numeric values of those that follow.
        /// </summary>
        [EnumMember(Value = "head")] Head,
        [EnumMember(Value = "highcenter")] HighCenter,
        [EnumMember(Value = "highleft")] HighLeft,
        [EnumMember(Value = "highright")] HighRight,
        [EnumMember(Value = "leftfoot")] LeftFoot,
        [EnumMember(Value = "lowcenter")] LowCenter,
        [EnumMember(Value = "lowleft")] LowLeft,
        [EnumMember(Value = "lowright")] LowRight,
        [EnumMember(Value = "other")] Other,
        [EnumMember(Value = "outhigh")] OutHigh,
        [EnumMember(Value = "outhighleft")] OutHighLeft,
        [EnumMember(Value = "outhighright")] OutHighRight,
        [EnumMember(Value = "outleft")] OutLeft,
        [EnumMember(Value = "outright")] OutRight,
        [EnumMember(Value = "rightfoot")] RightFoot,
        /// <summary>
        /// Wire names join their words with no separator, so WoodWorkHigh is written as
        /// "woodworkhigh" and HighCenter as "highcenter".
        /// </summary>
        [EnumMember(Value = "woodworkhigh")] WoodWorkHigh,
        [EnumMember(Value = "woodworkleft")] WoodWorkLeft,
        [EnumMember(Value = "woodworkright")] WoodWorkRight
    }
}
