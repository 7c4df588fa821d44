using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Sets the card type of an existing booking.
/// </summary>
[DataContract]
public class AssignCardTypeCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "cardType", IsRequired = true)]
    public CardType CardType { get; set; }
}
