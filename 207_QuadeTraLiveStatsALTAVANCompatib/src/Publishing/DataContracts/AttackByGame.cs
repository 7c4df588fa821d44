/*
 * Wraps per-game attack rows, which are written as repeated attackgame elements directly inside
 * this element, without an array wrapper.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public class AttackByGame
    {
        [XmlElement("attackgame")]
        public AttackGame[] AttackGame
        {
            get; set;
        }
    }
}
