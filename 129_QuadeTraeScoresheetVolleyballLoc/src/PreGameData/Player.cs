/*
 * A Person on a team roster, with a Pno number, starter and captain flags, and a playing position.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Player : Person
    {
        [DataMember (Name = "pno")]
        public int Pno { get; set; }

        [DataMember(Name = "isStarter")]
        public bool IsStarter { get; set; }

        [DataMember(Name = "isCaptain")]
        public bool IsCaptain { get; set; }

        [DataMember(Name = "playingPosition")]
        public PlayingPosition PlayingPosition { get; set; }

        /// <summary>
        /// PositionOnGrid is a free string, and nothing here constrains its format.
        /// </summary>
        [DataMember(Name = "positionOnGrid")]
        public string PositionOnGrid { get; set; }
    }
}
