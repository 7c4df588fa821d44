/*
 * Holds coin-toss results: the winner, each team's serve-or-receive choice, optional captain IDs
 * and signatures. The winner and choices are non-nullable here, while CoinTossAction keeps them
 * nullable. Signatures is not initialized and stays null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

public class CoinTossContainer : ActionContainerBase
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
    public List<Signature> Signatures { get; set; }
}
