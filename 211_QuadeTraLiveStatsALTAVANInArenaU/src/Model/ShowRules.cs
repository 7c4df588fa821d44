/*
 * Holds display switches, written as the show element of Venue.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class ShowRules
    {
        [XmlAttribute(AttributeName = "fhk")]
        public int FieldHockeyGoal { get; set; }

        /// <summary>
        /// The initializers run for both new and deserialized objects. These four therefore come
        /// out as 1 unless set otherwise, and a missing attribute on read also leaves 1.
        /// FieldHockeyGoal starts at 0.
        /// </summary>
        [XmlAttribute(AttributeName = "sog")]
        public int ShotsOnGoal { get; set; } = 1;

        [XmlAttribute(AttributeName = "goaldesc")]
        public int GoalDescription { get; set; } = 1;

        [XmlAttribute(AttributeName = "offsides")]
        public int Offsides { get; set; } = 1;

        [XmlAttribute(AttributeName = "fouls")]
        public int Fouls { get; set; } = 1;
    }
}
