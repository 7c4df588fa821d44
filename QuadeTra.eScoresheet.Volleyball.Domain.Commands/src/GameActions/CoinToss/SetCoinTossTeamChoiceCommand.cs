/*
 * Serializable command recording one team's choice in an existing coin toss.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CoinToss;

[DataContract]
public sealed class SetCoinTossTeamChoiceCommand : VolleyballCommand
{
    [DataMember(Name = "coinTossId")]
    public Guid CoinTossId { get; set; }

    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Keyed by both toss id and team id, so each team's choice is sent in its own command.
    /// </summary>
    [DataMember(Name = "teamChoice")]
    public CoinTossOption TeamChoice { get; set; }
}
