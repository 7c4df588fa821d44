using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Inserts a complete free kick through the generic insert base.
/// </summary>
[DataContract]
public class InsertFreeKickCommand : InsertGameActionCommandBase<FreeKickAction>
{
}
