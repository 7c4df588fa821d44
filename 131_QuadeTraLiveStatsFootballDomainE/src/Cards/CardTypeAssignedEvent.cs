using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    /// <summary>
    /// The type of a booking set: the type as given and the type after counting earlier cards.
    /// </summary>
    [DataContract]
    public class CardTypeAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "initialCardType")]
        public CardType InitialCardType { get; set; }

        [DataMember(Name = "recalculatedCardType")]
        public CardType RecalculatedCardType { get; set; }
    }
}
