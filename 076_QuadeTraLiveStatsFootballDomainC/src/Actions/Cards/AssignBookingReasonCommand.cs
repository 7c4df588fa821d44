using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Sets the reason of an existing booking.
/// </summary>
[DataContract]
public class AssignBookingReasonCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "reason", IsRequired = true)]
    public BookingReason Reason { get; set; }
}
