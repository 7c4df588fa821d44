/*
 * Box score message whose constructor always creates two teams, numbered 1 and 2, each with an
 * empty total.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [MessageType("boxscore")]
    [DataContract]
    [KnownType(typeof(BoxScoreMessageTeam))]
    public class BoxScoreMessage : MessageBase
    {
        [DataMember(Name = "teams")]
        public BoxScoreMessageTeam[] Teams { get; set; }

        public BoxScoreMessage()
        {
            Teams = new BoxScoreMessageTeam[2];
            Teams[0] = new BoxScoreMessageTeam {TeamNumber = 1};
            Teams[1] = new BoxScoreMessageTeam {TeamNumber = 2};
        }

        /// <summary>
        /// Each team is cloned in turn, so the copy shares no team objects. A null slot stays null.
        /// </summary>
        public BoxScoreMessage Clone()
        {
            var clone = (BoxScoreMessage)MemberwiseClone();
            clone.Teams = new BoxScoreMessageTeam[Teams.Length];
            for (var i = 0; i < Teams.Length; i++)
                clone.Teams[i] = Teams[i]?.Clone();

            return clone;
        }
    }
}
