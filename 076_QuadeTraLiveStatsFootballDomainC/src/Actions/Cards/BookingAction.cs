/*
 * Serializable booking record that the insert and edit booking commands carry. Only the card type
 * is required on the wire; the member, reason and video review stay null when the client leaves
 * them out.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Full booking record, used by both insert and edit.
/// </summary>
[DataContract]
public class BookingAction : GameAction, IReviewable
{
    [DataMember(Name = "cardType", IsRequired = true)]
    public CardType CardType { get; set; }

    /// <summary>
    /// Null until a team member is named for the booking.
    /// </summary>
    [DataMember(Name = "teamMemberId", IsRequired = false)]
    public int? TeamMemberId { get; set; }

    [DataMember(Name = "reason", IsRequired = false)]
    public BookingReason? Reason { get; set; }

    [DataMember(Name = "var", IsRequired = false)]
    public Var Var { get; set; }
}
