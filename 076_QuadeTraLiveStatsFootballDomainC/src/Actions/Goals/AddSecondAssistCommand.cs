using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

/// <summary>
/// Sets the second assist of an existing goal.
/// </summary>
[DataContract]
public class AddSecondAssistCommand : AddAssistCommandBase
{
}
