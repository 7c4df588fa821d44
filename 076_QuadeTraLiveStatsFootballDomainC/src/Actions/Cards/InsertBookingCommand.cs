using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Inserts a complete booking through the generic insert base.
/// </summary>
[DataContract]
public class InsertBookingCommand : InsertGameActionCommandBase<BookingAction>
{
}
