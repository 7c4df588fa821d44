/*
 * Holds the running visitor and home score as one play entry, written as the vscore and hscore
 * attributes.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PlayByPlays
{
    public class XmlCurrentPlayScore : XmlPlayBase
    {
        [XmlAttribute(AttributeName = "vscore")]
        public int VisitorTeamScore { get; set; }

        [XmlAttribute(AttributeName = "hscore")]
        public int HomeTeamScore { get; set; }
    }
}
