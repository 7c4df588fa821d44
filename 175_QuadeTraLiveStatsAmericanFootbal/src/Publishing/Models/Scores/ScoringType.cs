/*
 * Gives scoring plays and touchdown kinds the short text codes that XmlSerializer writes and reads
 * for score models. TouchdownScoringType adds a finer code naming how a touchdown was made.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Scores
{
    public enum ScoringType
    {
        [XmlEnum(Name = "TD")]
        Touchdown,
        [XmlEnum(Name = "FG")]
        FieldGoal,
        [XmlEnum(Name = "SAF")]
        Safety,
        [XmlEnum(Name = "PAT")]
        DefensivePatReturn
    }

    public enum TouchdownScoringType
    {
        [XmlEnum(Name = "RUSH")]
        Rush,
        [XmlEnum(Name = "PASS")]
        Pass,
        [XmlEnum(Name = "KO")]
        KickoffReturn,
        [XmlEnum(Name = "PUNT")]
        PuntReturn,
        /// <summary>
        /// INT and FUMB also appear in PatResult, but XmlSerializer reads each value through the
        /// field's declared enum type, so the shared codes do not clash.
        /// </summary>
        [XmlEnum(Name = "INT")]
        InterceptionReturn,
        [XmlEnum(Name = "FUMB")]
        FumbleReturn,
        [XmlEnum(Name = "FGA")]
        FieldGoalReturn,
        [XmlEnum(Name = "NETR")]
        NetRecovery,
        [XmlEnum(Name = "")]
        None
    }
}
