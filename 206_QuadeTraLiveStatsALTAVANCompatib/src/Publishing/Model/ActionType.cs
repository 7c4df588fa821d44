/*
 * Lists the action kinds in published output. XmlSerializer writes each member as its XmlEnum
 * code, such as SHOT for Shot or END-PRD for PeriodEnd. Renaming a member leaves the XML
 * unchanged, but changing a code changes what consumers read.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum ActionType
    {
        [XmlEnum("GOALIE")]
        GoalieDeclaration,

        [XmlEnum("SHOT")]
        Shot,

        [XmlEnum("HDR")]
        HeaderShot,

        [XmlEnum("FOUL")]
        Foul,

        [XmlEnum("PENSHOT")]
        Penalty,

        [XmlEnum("SHOOTOUT")]
        PenaltyShootout,

        [XmlEnum("CORNER")]
        Corner,

        [XmlEnum("GOAL")]
        Goal,

        [XmlEnum("SUB")]
        Substitution,

        [XmlEnum("YC")]
        YellowCard,

        [XmlEnum("GOALMSG")]
        GoalMessage,

        [XmlEnum("RC")]
        RedCard,

        [XmlEnum("PRD")]
        PeriodStart,

        [XmlEnum("END-PRD")]
        PeriodEnd,

        [XmlEnum("FOR")]
        PeriodStartersDeclaration,

        [XmlEnum("OFFSIDE")]
        Offside
    }
}
