using System.Runtime.Serialization;
using System;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

/// <summary>
/// Full goal kick record, used by both insert and edit.
/// </summary>
[DataContract]
public class GoalKickAction : GameAction
{
    [DataMember(Name = "takenGameTime", IsRequired = true)]
    public TimeSpan TakenGameTime { get; set; }

    [DataMember(Name = "takenLocation", IsRequired = true)]
    public Location TakenLocation { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }
}
