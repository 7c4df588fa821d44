using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    /// <summary>
    /// A card given to a team; the team member is allocated later.
    /// </summary>
    [DataContract]
    public class CardAwardedEvent : GameActionRegistrationEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "cardType")]
        public CardType CardType { get; set; }
    }
}
