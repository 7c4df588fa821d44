using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// A player's statistics from before this game (the season so far), which the box score adds
    /// to the game's own to rank face-off takers.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class PlayerStatistics
    {
        [DataMember(Name = "faceOffs")]
        public int FaceOffs { get; set; }

        [DataMember(Name = "faceOffsWon")]
        public int FaceOffsWon { get; set; }

        [DataMember(Name = "goals")]
        public int Goals { get; set; }

        [DataMember(Name = "assists")]
        public int Assists { get; set; }

        /// <summary>
        /// A goalie's season record of games won, lost and drawn.
        /// </summary>
        [DataMember(Name = "wins")]
        public int Wins { get; set; }

        [DataMember(Name = "losses")]
        public int Losses { get; set; }

        [DataMember(Name = "draws")]
        public int Draws { get; set; }

        /// <summary>
        /// The goalie's season record with this game's outcome counted.
        /// </summary>
        public MatchStatistics GetMatchStatistics(MatchOutcome? matchOutcome) =>
            new MatchStatistics(Wins, Losses, Draws).GetMatchStatistics(matchOutcome);
    }
}
