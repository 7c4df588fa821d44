using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

/// <summary>
/// Sets which pitch corner an existing corner is taken from.
/// </summary>
[DataContract]
public class AssignPitchCornerCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }
}
