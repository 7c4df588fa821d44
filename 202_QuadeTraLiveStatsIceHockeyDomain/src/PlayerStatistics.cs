using System.Runtime.Serialization;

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
    }
}
