/*
 * Carries the new team, card type, team member and reason of a booking edited in the log.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    [DataContract]
    public class BookingEditedEvent : GameActionEditEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "cardType")]
        public CardType CardType { get; set; }

        /// <summary>
        /// Nullable, unlike in CardAllocatedToTeamMemberEvent, so an edit can carry no team member.
        /// </summary>
        [DataMember(Name = "teamMemberId")]
        public int? TeamMemberId { get; set; }

        [DataMember(Name = "reason")]
        public BookingReason? Reason { get; set; }
    }
}
