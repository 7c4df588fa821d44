/*
 * Serializable command setting the winning team of an existing coin toss, addressed by id, rather
 * than adding a new toss as AddMidGameCoinTossCommand does.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class SetCoinTossWinnerCommand : VolleyballCommand
{
    [DataMember(Name = "coinTossId")]
    public Guid CoinTossId { get; set; }

    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }
}
