/*
 * Counts goals by kind, such as power play, short-handed, empty net, overtime and shootout, plus
 * hat tricks, each as one integer attribute of a goaltype element.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Teams.Statistics
{
    public class XmlGoalsSummary
    {
        [XmlAttribute(AttributeName = "gw")]
        public int GameWinningGoals { get; set; }

        [XmlAttribute(AttributeName = "pp")]
        public int PowerPlayGoals { get; set; }

        [XmlAttribute(AttributeName = "sh")]
        public int ShortHandedGoals { get; set; }

        /// <summary>
        /// Each short attribute code maps one to one onto a property, and every count writes as
        /// zero when it is left unset.
        /// </summary>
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
