/*
 * Writes the game's period mode as one XML letter, Q or H.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    public enum Mode
    {
        [XmlEnum("Q")]
        Quarter,

        [XmlEnum("H")]
        Half
    }
}
