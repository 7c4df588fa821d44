/*
 * Serializable command addressing one team's captain slot in an existing coin toss; it carries no
 * player id, unlike SetCoinTossCaptainCommand.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class UnsetCoinTossCaptainCommand : VolleyballCommand
{
    [DataMember(Name = "coinTossId")]
    public Guid CoinTossId { get; set; }

    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }
}
