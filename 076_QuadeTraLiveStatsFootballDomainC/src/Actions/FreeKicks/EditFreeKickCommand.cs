using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Replaces a whole free kick through the generic edit base.
/// </summary>
[DataContract]
public class EditFreeKickCommand : EditGameActionCommandBase<FreeKickAction>
{
}
