/*
 * Records a coin toss: the winning team, each team's chosen option, optional captain ids and a
 * list of signatures.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class CoinTossContainer
    {
        [DataMember(Name = "winnerTeamId")]
        public TeamId WinnerTeamId { get; set; }

        [DataMember(Name = "teamOneChoice")]
        public CoinTossOption TeamOneChoice { get; set; }

        [DataMember(Name = "teamTwoChoice")]
        public CoinTossOption TeamTwoChoice { get; set; }

        [DataMember(Name = "teamOneCaptainId")]
        public long? TeamOneCaptainId { get; set; }

        [DataMember(Name = "teamTwoCaptainId")]
        public long? TeamTwoCaptainId { get; set; }

        [DataMember(Name = "signatures")]
        public List<SignatureContainer> Signatures { get; set; }

        /// <summary>
        /// Leaves Signatures null, unlike the three-argument constructor, so code using this
        /// constructor must create the list before adding signatures.
        /// </summary>
        public CoinTossContainer()
        {
        }

        /// <summary>
        /// Creates an empty signature list. The captain ids are not set here and stay null.
        /// </summary>
        public CoinTossContainer(TeamId winnerTeamId, CoinTossOption teamOneChoice, CoinTossOption teamTwoChoice)
        {
            this.Signatures = new List<SignatureContainer>();
            this.WinnerTeamId = winnerTeamId;
            this.TeamOneChoice = teamOneChoice;
            this.TeamTwoChoice = teamTwoChoice;
        }
    }
}
