/*
 * Holds win, draw and loss counts, read from keys prefixed with "s" that differ from the property
 * names.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TeamStatistics
    {
        [DataMember(Name = "sWins")]
        public int Wins { get; set; }

        [DataMember(Name = "sDraws")]
        public int Draws { get; set; }

        [DataMember(Name = "sLosses")]
        public int Losses { get; set; }
    }
}
