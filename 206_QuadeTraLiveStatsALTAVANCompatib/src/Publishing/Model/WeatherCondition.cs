/*
 * Weather values written to XML; each code matches its member name except None. None is the first
 * member, so it is the enum's default value and is written as an empty string.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Model
{
    public enum WeatherCondition
    {
        [XmlEnum("")]
        None,

        [XmlEnum("Normal")]
        Normal,

        [XmlEnum("Sun")]
        Sun,

        [XmlEnum("Clouds")]
        Clouds,

        [XmlEnum("Rain")]
        Rain,

        [XmlEnum("Snow")]
        Snow,

        [XmlEnum("Fog")]
        Fog,

        [XmlEnum("Roof")]
        Roof,

        [XmlEnum("Night")]
        Night,

        [XmlEnum("Wind")]
        Wind,

        [XmlEnum("PartlyCloudy")]
        PartlyCloudy
    }
}
