/*
 * Maps each official's post to the text the XmlSerializer writes, such as 1st Referee for
 * REFEREE1. Its numbers match those of the feed's RefereeType, member for member.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    public enum RefereeType
    {
        [XmlEnum("1st Referee")]
        REFEREE1 = 0,
        [XmlEnum("2nd Referee")]
        REFEREE2 = 1,
        [XmlEnum("3rd Referee")]
        REFEREE3 = 2,
        [XmlEnum("TECHNICAL_DELEGATE")]
        TECHNICAL_DELEGATE = 3,
        [XmlEnum("Line Judge")]
        LINEJUDGE1 = 4,
        [XmlEnum("Line Judge")]
        LINEJUDGE2 = 5,
        [XmlEnum("Line Judge")]
        LINEJUDGE3 = 6,
        [XmlEnum("Line Judge")]
        LINEJUDGE4 = 7
    }
}
