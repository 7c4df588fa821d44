using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Awards a card to a team, or to the action the card caused, or from a review.
/// </summary>
[DataContract]
public class AwardCardCommand : InGameCommandBase
{
    [DataMember(Name = "cardType", IsRequired = true)]
    public CardType CardType { get; set; }

    [DataMember(Name = "teamId", IsRequired = false)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "effectActionId", IsRequired = false)]
    public int? EffectActionId { get; set; }

    [DataMember(Name = "startedBecauseOfVarId", IsRequired = false)]
    public int? StartedBecauseOfVarId { get; set; }
}
