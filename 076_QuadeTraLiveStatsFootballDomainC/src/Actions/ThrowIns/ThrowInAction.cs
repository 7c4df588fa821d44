using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

/// <summary>
/// Full throw-in record, used by both insert and edit.
/// </summary>
[DataContract]
public class ThrowInAction : GameAction
{
    /// <summary>
    /// Required. A missing game time fails deserialization rather than defaulting to zero.
    /// </summary>
    [DataMember(IsRequired = true, Name = "takenGameTime")]
    public TimeSpan TakenGameTime { get; set; }

    /// <summary>
    /// Required, and distinct from the zone given in takenLocation below.
    /// </summary>
    [DataMember(Name = "throwInLocation", IsRequired = true)]
    public Location ThrowInLocation { get; set; }

    /// <summary>
    /// Section/the zone from which the throw in was taken
    /// E.g. The team is taking the throw in in its own defensive zone.
    /// </summary>
    [DataMember(Name = "takenLocation", IsRequired = true)]
    public Location TakenLocation { get; set; }
}
