using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

/// <summary>
/// Binds InsertGameActionCommandBase to ThrowInAction and adds no fields of its own.
/// </summary>
[DataContract]
public class InsertThrowInCommand : InsertGameActionCommandBase<ThrowInAction>
{
}
