using System.Runtime.Serialization;
using System;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Corners;

/// <summary>
/// Full corner record, used by both insert and edit.
/// </summary>
[DataContract]
public class CornerAction : GameAction
{
    [DataMember(Name = "takenGameTime", IsRequired = true)]
    public TimeSpan TakenGameTime { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }

    [DataMember(Name = "takenLocation", IsRequired = true)]
    public Location TakenLocation { get; set; }
}
