/*
 * Holds the running score, written as V and H attributes that always appear even when zero. final
 * is omitted while IsFinal is No, and qtr is a free string.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays
{
    public class ScoreElement : PlayByPlayBaseElement
    {
        [XmlAttribute(AttributeName = "V")]
        public int VisitorScore { get; set; }
        [XmlAttribute(AttributeName = "H")]
        public int HomeScore { get; set; }
        [XmlAttribute(AttributeName = "final"), DefaultValue(YesNo.No)]
        public YesNo IsFinal { get; set; }
        [XmlAttribute(AttributeName = "qtr")]
        public string Quarter { get; set; }
    }
}
