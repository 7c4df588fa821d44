/*
 * Serializable command adding a mid-game coin toss that records only the winning team.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class AddMidGameCoinTossCommand : VolleyballCommand
{
    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }
}
