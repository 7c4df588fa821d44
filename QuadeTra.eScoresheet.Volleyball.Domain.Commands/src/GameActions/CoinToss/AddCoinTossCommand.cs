/*
 * Serializable command adding a coin toss of a given type; winner, captains and choices go in
 * separate commands.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class AddCoinTossCommand : VolleyballCommand
{
    [DataMember(Name = "type")]
    public CoinTossType Type { get; set; }
}
