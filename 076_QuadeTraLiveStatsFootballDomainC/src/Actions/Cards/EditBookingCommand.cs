using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

/// <summary>
/// Replaces a whole booking through the generic edit base.
/// </summary>
[DataContract]
public class EditBookingCommand : EditGameActionCommandBase<BookingAction>
{
}
