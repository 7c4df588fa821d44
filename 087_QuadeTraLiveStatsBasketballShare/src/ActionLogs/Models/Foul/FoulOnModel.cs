/*
 * Builds the child action for the side that was fouled: it takes the parent foul's id as ParentId,
 * reuses its game time and court location, and sets TeamId to the Opponent() of the foul's team.
 * The player may be null; the foul may not.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;

[DataContract]
public sealed class FoulOnModel : ChildGameAction
{
    public FoulOnModel(int foulOnId, FoulModel foul, PlayerModel? player)
    {
        Core.Guard.ArgumentNotNull(foul, nameof(foul));

        Id = foulOnId;
        Player = player;
        ParentId = foul.Id;
        InGameTime = foul.InGameTime;
        FieldLocation = foul.FieldLocation;
        TeamId = foul.TeamId.Opponent();
    }

    public override ActionType ActionType => ActionType.FoulOn;
}
