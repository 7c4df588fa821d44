using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Sets where on the pitch an existing free kick was given.
/// </summary>
[DataContract]
public class AssignFreeKickPitchLocationCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }
}
