/*
 * Wraps per-game attack rows, written as repeated "attackgame" elements directly inside this
 * element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing.DataContracts
{
    public class AttackByGame
    {
        [XmlElement("attackgame")]
        public AttackGame[] AttackGame { get; set; }
    }
}
