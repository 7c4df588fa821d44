using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

/// <summary>
/// Replaces a whole corner through the generic edit base.
/// </summary>
[DataContract]
public class EditCornerCommand : EditGameActionCommandBase<CornerAction>
{
}
