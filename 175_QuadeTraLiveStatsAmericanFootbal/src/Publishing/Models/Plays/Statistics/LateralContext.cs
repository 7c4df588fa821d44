/*
 * Lateral context codes written as XmlEnum text; RUSH, PASS, KO, PUNT and INT match LongPlayType's
 * codes, while FUMB, FGA and OWNFR are added here.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Plays.Statistics
{
	public enum LateralContext
    {
        [XmlEnum("RUSH")]
        Rush,

        [XmlEnum("PASS")]
        Pass,

        [XmlEnum("KO")]
        Kickoff,

        [XmlEnum("PUNT")]
        Punt,

        [XmlEnum("INT")]
        Interception,

        [XmlEnum("FUMB")]
        Fumble,

        [XmlEnum("FGA")]
        FieldGoalAttempt,

        [XmlEnum("OWNFR")]
        OwnFumbleReturn
	}
}
