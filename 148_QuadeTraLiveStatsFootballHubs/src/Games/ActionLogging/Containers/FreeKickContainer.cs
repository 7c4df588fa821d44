/*
 * Wraps a single free kick action so the logging workflow can tell when its data is complete, list
 * the players it involves and turn it into a container model. The constructor links the kick back
 * to this container, and RemoveAction breaks that link in both directions when the ids match.
 * Every other member reads through the FreeKick property, and only GameTime guards it with a null
 * check.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using ActionContainer = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.ActionContainer;
using FreeKickContainerModel = QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers.FreeKickContainer;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class FreeKickContainer : GameActionContainer, ITeamMemberContainer
    {
        public override GameTime GameTime => FreeKick?.GameTime;
        /// <summary>
        /// The workflow counts as finished exactly when IsDataComplete holds, so the two always
        /// agree.
        /// </summary>
        public override bool IsWorkflowFinished => IsDataComplete();

        public override GameAction GetCausedAction => FreeKick.CausedByAction;

        public override bool IsDataComplete()
        {
            // A team, a pitch location, and either a reason or a causing action are the minimum.
            // Missing any of them returns false before the landing location is looked at.
            if (FreeKick.TeamId == TeamId.None || FreeKick.PitchLocation == null || (FreeKick.Reason == null && FreeKick.CausedByAction == null))
            {
                return false;
            }

            // A kick caused by another action skips the reason rules entirely and needs only the
            // landing location.
            if (FreeKick.CausedByAction != null)
            {
                return IsBallLandingLocationSelected();
            }

            // Example: Reason Foul, with both SufferedPlayerId and CommittedPlayerId set and a
            // landing location, gives true. Offside instead requires neither player to be set,
            // Offence requires only the committer, and any other reason requires only the landing
            // location.
            switch (FreeKick.Reason)
            {
                case FreeKickReason.Offside:
                    return !FreeKick.SufferedPlayerId.HasValue && !FreeKick.CommittedPlayerId.HasValue && IsBallLandingLocationSelected();
                case FreeKickReason.Foul:
                    return FreeKick.SufferedPlayerId.HasValue && FreeKick.CommittedPlayerId.HasValue && IsBallLandingLocationSelected();
                case FreeKickReason.Offence:
                    return FreeKick.CommittedPlayerId.HasValue && IsBallLandingLocationSelected();
                default:
                    return IsBallLandingLocationSelected();
            }

            bool IsBallLandingLocationSelected()
            {
                // A kick completed by an action counts as having its landing location even without
                // TakenDetails.
                return FreeKick.IsCompletedByAction || FreeKick?.TakenDetails?.BallLandingLocation != null;
            }
        }

        public FreeKick FreeKick { get; private set; }

        public FreeKickContainer(FreeKick freeKick) =>
            (FreeKick = freeKick).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (FreeKick != null)
                yield return FreeKick;
        }

        public override void RemoveAction(GameAction action)
        {
            if (FreeKick != null && FreeKick.Id == action.Id)
            {
                FreeKick.Container = null;
                FreeKick = null;
            }
        }

        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            if (FreeKick.CommittedPlayerId.HasValue)
            {
                // The committing player is placed on the side opposing FreeKick.TeamId, while the
                // suffering player is placed on TeamId itself.
                yield return TeamMemberRef.Player(playerId: FreeKick.CommittedPlayerId.Value, teamId: FreeKick.TeamId.Opponent());
            }
            if (FreeKick.SufferedPlayerId.HasValue)
            {
                yield return TeamMemberRef.Player(playerId: FreeKick.SufferedPlayerId.Value, teamId: FreeKick.TeamId);
            }
        }

        /// <summary>
        /// Only the suffering player gets true; for any other id the answer is null rather than
        /// false.
        /// </summary>
        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId) => FreeKick.SufferedPlayerId == playerId ? true : null;



        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new FreeKickContainerModel
            {
                Type = ContainerType.FreeKick,
                FreeKick = FreeKick,
            };
            ToModel(model);
            return model;
        }
    }
}
