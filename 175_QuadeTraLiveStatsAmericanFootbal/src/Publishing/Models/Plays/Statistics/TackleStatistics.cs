/*
 * Holds one tackler's entry on a play: four YesNo flags for sack, tackle for loss, forced fumble
 * and assisted tackle, each always written because none has a DefaultValue.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
    public class TackleStatistics : PlayerStatisticsBase
    {
        [XmlAttribute(AttributeName = "sack")]
        public YesNo Sacked { get; set; }
        [XmlAttribute(AttributeName = "tfl")]
        public YesNo TackledForLoss { get; set; }
        [XmlAttribute(AttributeName = "ff")]
        public YesNo ForceFumbled { get; set; }
        [XmlAttribute(AttributeName = "assist")]
        public YesNo AssistedTackle { get; set; }
    }
}
