/*
 * Card kinds written to XML by their XmlEnum codes; SecondYellow shares the YELLOW code.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum CardType
    {
        [XmlEnum("YELLOW")]
        Yellow,

        [XmlEnum("RED")]
        Red,

        [XmlEnum("YELLOW")]
        SecondYellow
    }
}
