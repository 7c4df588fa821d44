using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

/// <summary>
/// Inserts a complete corner through the generic insert base.
/// </summary>
[DataContract]
public class InsertCornerCommand : InsertGameActionCommandBase<CornerAction>
{
}
