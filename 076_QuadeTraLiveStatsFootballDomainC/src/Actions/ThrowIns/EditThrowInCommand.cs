using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

/// <summary>
/// Binds EditGameActionCommandBase to ThrowInAction and adds no fields of its own.
/// </summary>
[DataContract]
public class EditThrowInCommand : EditGameActionCommandBase<ThrowInAction>
{
}
