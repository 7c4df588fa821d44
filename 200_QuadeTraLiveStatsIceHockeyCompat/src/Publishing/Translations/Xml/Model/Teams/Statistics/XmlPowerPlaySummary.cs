/*
 * Pairs power-play goals with power-play opportunities as the two integer attributes of the team
 * totals' powerplay element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics
{
    public class XmlPowerPlaySummary
    {
        [XmlAttribute(AttributeName = "ppg")]
        public int PowerPlayGoalsCount { get; set; }

        [XmlAttribute(AttributeName = "ppopp")]
        public int PowerPlayOpportunitiesCount { get; set; }
    }
}
