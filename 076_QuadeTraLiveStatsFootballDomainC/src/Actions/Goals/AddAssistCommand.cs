using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Sets the first assist of an existing goal.
/// </summary>
[DataContract]
public class AddAssistCommand : AddAssistCommandBase
{
}
