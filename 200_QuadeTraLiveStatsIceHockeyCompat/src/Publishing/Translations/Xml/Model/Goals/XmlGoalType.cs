/*
 * Goal categories written as two-letter XML codes; unlike the GoalType flags, a value holds one
 * category, not a combination.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Goals
{
    public enum XmlGoalType
    {
        [XmlEnum("PP")]
        PowerPlay,

        [XmlEnum("SH")]
        ShortHanded,

        [XmlEnum("EV")]
        EvenStrength,

        [XmlEnum("PS")]
        PenaltyShot,

        [XmlEnum("SO")]
        ShootoutGoal
    }
}
