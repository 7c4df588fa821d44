/*
 * Counts goal kinds, written as a goaltype element by both Player and Totals. All eight values are
 * ints, so every attribute is always written, 0 included.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class GoalsSummary
    {
        /// <summary>
        /// Nothing here checks these counts against each other or against ShotsSummary.Goals.
        /// </summary>
        [XmlAttribute(AttributeName = "gw")]
        public int GameWinningGoals { get; set; }

        [XmlAttribute(AttributeName = "ua")]
        public int UnassistedGoals { get; set; }

        [XmlAttribute(AttributeName = "fg")]
        public int FirstGoals { get; set; }

        [XmlAttribute(AttributeName = "ot")]
        public int OvertimeGoals { get; set; }

        [XmlAttribute(AttributeName = "en")]
        public int EmptyNetGoals { get; set; }

        [XmlAttribute(AttributeName = "hat")]
        public int HatTricks { get; set; }

        [XmlAttribute(AttributeName = "gt")]
        public int GameTyingGoals { get; set; }

        [XmlAttribute(AttributeName = "so")]
        public int ShootoutGoals { get; set; }
    }
}
