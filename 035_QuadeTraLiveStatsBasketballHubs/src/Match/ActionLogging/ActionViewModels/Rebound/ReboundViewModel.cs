/*
 * Records a rebound after a scoring attempt. It counts as defensive when its team differs from the
 * shot's team, and a dead-ball rebound cannot name a player.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Rebound;

[DataContract]
public class ReboundViewModel : ActionViewModel
{
    /// <summary>
    /// Reads Shot.TeamId, so shot must be non-null whenever this is read or serialized.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isDefensive")]
    public bool IsDefensive => TeamId != Shot.TeamId;
    [DataMember(IsRequired = true, Name = "isDeadBall")]
    public bool IsDeadBall { get; set; }

    internal ScoringActionViewModel Shot { get; }

    public ReboundViewModel(int reboundId,
                            ScoringActionViewModel shot, InGameTimeViewModel actionTime, TeamIdDto teamId, PlayerViewModel player, bool isDeadBall) : base(reboundId, actionTime)
    {
        // Throws before any property is set, for example when a player is passed together with
        // isDeadBall true.
        if (player != null && isDeadBall)
        {
            throw new ArgumentException("Cannot allocate deadball rebound to a player.");
        }
        TeamId = teamId;
        Shot = shot;
        Player = player;
        IsDeadBall = isDeadBall;
    }
}
