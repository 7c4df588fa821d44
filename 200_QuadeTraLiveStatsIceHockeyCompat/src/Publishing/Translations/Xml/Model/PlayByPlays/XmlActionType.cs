/*
 * XML counterpart of ActionType with the same members plus Unknown first, which shifts every value
 * by one: FaceOff is 0 in ActionType but 1 here, so conversions must map by name, not by cast.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays
{
    public enum XmlActionType
    {
        /// <summary>
        /// Unknown is 0, the value any unassigned field of this type holds.
        /// </summary>
        [XmlEnum("UNKNOWN")]
        Unknown,

        [XmlEnum("FACEOFF")]
        FaceOff,

        [XmlEnum("GOAL")]
        Goal,

        [XmlEnum("PENALTY")]
        Penalty,

        [XmlEnum("PENALTYSHOT")]
        PenaltyShot,

        [XmlEnum("PERIODEND")]
        PeriodEnd,

        [XmlEnum("PERIODSTART")]
        PeriodStart,

        [XmlEnum("POWERPLAYEND")]
        PowerPlayEnd,

        [XmlEnum("POWERPLAYSTART")]
        PowerPlayStart,

        [XmlEnum("RETURN")]
        Return,

        [XmlEnum("SHOOTOUTSHOT")]
        ShootoutShot,

        [XmlEnum("SHOT")]
        Shot,

        [XmlEnum("SUBSTITUTION")]
        Substitution,

        [XmlEnum("TIMEOUT")]
        Timeout
    }
}
