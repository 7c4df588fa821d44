/*
 * Team statistic blocks written as XML attributes. Scoring counts each way a team scored, and
 * TeamFieldGoal holds field goals made, attempted, blocked and the longest. These are plain
 * integers with no DefaultValue, so every attribute is written even when it is zero.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Team.Statistics
{
    public class Scoring
    {
        [XmlAttribute(AttributeName = "fg")]
        public int FieldGoals { get; set; }

        [XmlAttribute(AttributeName = "td")]
        public int Touchdowns { get; set; }

        [XmlAttribute(AttributeName = "patkick")]
        public int ExtraPointKicks { get; set; }

        [XmlAttribute(AttributeName = "patrush")]
        public int PatRushes { get; set; }

        [XmlAttribute(AttributeName = "patrcv")]
        public int PatPassReceptions { get; set; }

        [XmlAttribute(AttributeName = "saf")]
        public int Safeties { get; set; }

        [XmlAttribute(AttributeName = "patretkick")]
        public int PatReturnKicks { get; set; }

        [XmlAttribute(AttributeName = "patretfumb")]
        public int PatReturnFumblesInterceptions { get; set; }
    }

    public class TeamFieldGoal
    {
        [XmlAttribute(AttributeName = "made")]
        public int Made { get; set; }

        [XmlAttribute(AttributeName = "att")]
        public int Attempts { get; set; }

        [XmlAttribute(AttributeName = "long")]
        public int Longest { get; set; }

        [XmlAttribute(AttributeName = "blkd")]
        public int Blocked { get; set; }
    }
}
