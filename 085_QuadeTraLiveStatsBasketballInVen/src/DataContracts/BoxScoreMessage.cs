/*
 * Holds team box scores as a "boxscore" message, which starts with one entry each for teams 1 and
 * 2.
 */
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(BoxScoreMessageTeam))]
    [MessageType("boxscore")]
    public class BoxScoreMessage: MessageBase
    {
        [DataMember(Name = "teams")]
        public BoxScoreMessageTeam[] Teams { get; set; }

        /// <summary>
        /// Always two teams, numbered 1 and 2 in that order, each with an empty total.
        /// </summary>
        public BoxScoreMessage()
        {
            Teams = new BoxScoreMessageTeam[2];
            Teams[0] = new BoxScoreMessageTeam { TeamNumber = 1 };
            Teams[1] = new BoxScoreMessageTeam { TeamNumber = 2 };
        }

        /// <summary>
        /// Deep copy: each team is cloned, so changes to the copy's totals or periods leave the
        /// source unchanged. Null team slots stay null.
        /// </summary>
        public BoxScoreMessage Clone()
        {
            var copy = (BoxScoreMessage) MemberwiseClone();
            copy.Teams = new BoxScoreMessageTeam[Teams.Length];
            for (int i = 0; i < Teams.Length; ++i)
            {
                copy.Teams[i] = Teams[i]?.Clone();
            }

            return copy;
        }
    }
}
