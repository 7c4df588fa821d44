/*
 * Penalty shot outcome for XML; None is member 0, the value of an unassigned field.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PenaltyShots
{
    public enum XmlPenaltyShotResult
    {
        [XmlEnum("")]
        None,

        [XmlEnum("GOOD")]
        Made,

        [XmlEnum("MISSED")]
        Missed
    }
}
