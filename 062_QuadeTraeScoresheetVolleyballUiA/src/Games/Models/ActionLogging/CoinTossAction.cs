using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging
{
    /// <summary>
    /// an action entered at the coin toss stage, used to record the result of play decisions, 
    /// signatures of team captains, and the assigned starting team captains.
    /// </summary>
    public class CoinTossAction : GameAction
    {
        /// <summary>
        /// A fixed discriminator that is written with every serialised coin toss.
        /// </summary>
        public override ActionType Type => ActionType.CoinToss;
        
        /// <summary>
        /// Not nullable, so a missing value reads as the enum's default member.
        /// </summary>
        [DataMember(Name="coinTossType")]
        public CoinTossType CoinTossType  { get; set; }

        /// <summary>
        /// The team winning the coin toss (to serve or receive, based on their decision).
        /// </summary>
        [DataMember(Name="winnerTeamId")]
        public TeamId? WinnerTeamId { get; set; }

        /// <summary>
        /// Team One's choice: to serve or to receive.
        /// </summary>
        [DataMember(Name="teamOneChoice")]
        public CoinTossOption? TeamOneChoice { get; set; }

        /// <summary>
        /// Team Two's choice: to serve or to receive.
        /// </summary>
        [DataMember(Name="teamTwoChoice")]
        public CoinTossOption? TeamTwoChoice { get; set; }
        
        /// <summary>
        /// The ID of the starting team captain of Team One.
        /// </summary>
        [DataMember(Name="teamOneCaptainId")]
        public long? TeamOneCaptainId { get; set; }
        
        /// <summary>
        /// The ID of the starting team captain of Team Two.
        /// </summary>
        [DataMember(Name="teamTwoCaptainId")]
        public long? TeamTwoCaptainId { get; set; }
        
        /// <summary>
        /// Signatures of the designated starting team captains. The first item must be the signature of the team captain of Team One.
        /// </summary>
        [DataMember(Name="signatures")]
        public List<Signature> Signatures { get; set; }

        /// <summary>
        /// Leaves every toss field null, including Signatures, so the action can be logged before
        /// the toss is decided.
        /// </summary>
        public CoinTossAction(Guid id, int gamesetNumber, DateTime time) 
            : base(id, gamesetNumber, time)
        {
        }
    }
}
