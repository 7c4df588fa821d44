/*
 * Maps each PatResult outcome to the short code XmlSerializer writes and reads, so Blocked
 * serializes as BLKD and Fumble as FUMB.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Models.Scores
{
    public enum PatResult
    {
        [XmlEnum(Name = "GOOD")]
        Good,
        [XmlEnum(Name = "FAIL")]
        Fail,
        [XmlEnum(Name = "BLKD")]
        Blocked,
        [XmlEnum(Name = "INT")]
        Intercepted,
        [XmlEnum(Name = "FUMB")]
        Fumble
    }
}
