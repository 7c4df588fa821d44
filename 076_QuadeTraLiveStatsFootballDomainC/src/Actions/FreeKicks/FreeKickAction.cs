/*
 * Serializable free kick record that the insert and edit free kick commands carry. Taken time and
 * both locations are required; reason, both players and the causing action are optional and stay
 * null when left out.
 */
using System.Runtime.Serialization;
using System;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

/// <summary>
/// Full free kick record, used by both insert and edit.
/// </summary>
[DataContract]
public class FreeKickAction : GameAction
{
    [DataMember(Name = "takenGameTime", IsRequired = true)]
    public TimeSpan TakenGameTime { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = true)]
    public Location PitchLocation { get; set; }

    [DataMember(Name = "takenLocation", IsRequired = true)]
    public Location TakenLocation { get; set; }

    [DataMember(Name = "reason", IsRequired = false)]
    public FreeKickReason? Reason { get; set; }

    [DataMember(Name = "committedPlayerId", IsRequired = false)]
    public int? CommittedPlayerId { get; set; }

    [DataMember(Name = "sufferedPlayerId", IsRequired = false)]
    public int? SufferedPlayerId { get; set; }

    /// <summary>
    /// The same link that AddFreeKickCommand exposes through ICausable; null when no card caused
    /// the kick.
    /// </summary>
    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }
}
