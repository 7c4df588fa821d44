/*
 * Records fouls, the fouled players and their links to free-throw containers. InsertFoul can join
 * a double personal foul into the container of a matching double foul. EditFoul rewrites the foul,
 * then pushes the team and time to the dependent turnover, FoulOn and LinkedFoulOn, raises update,
 * move and FoulEdited notifications, and refreshes any free-throw container tied to the foul id.
 * AddFoulOn and EditFoulOn attach the fouled player and copy that player's id into the matching
 * free-throw container.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public sealed partial class MatchValue
    {
        // Foul action

        public void SetFoulIsCompensated(int foulId, bool isCompensated)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            // Only the flag changes, and nothing is propagated to related actions.
            foul.IsCompensated = isCompensated;
            RaiseContainerUpdated(foul.Container);
        }

        public void InsertFoul(GameActionRelativePositionDto position,
            int foulId,
            GameActionTimeInfoDto actionTime,
            CourtLocationInfoDto location,
            TeamIdDto teamId,
            long? personId,
            PersonRoleDto? personRole,
            ActionSubtypeDto foulType,
            bool isCompensated,
            AwardedFreeThrows? freeThrowCount,
            int? sourceFoulId = null)
        {
            ActionPositionViewModel fieldLocation = location != null ? location.ToHubActionPosition() : null;

            var foul = new FoulViewModel(foulId, actionTime.ToHubInGameTime(), teamId, fieldLocation,
                                         freeThrowCount, false)
                       {
                           Person = GetPerson(teamId, personRole, personId),
                           Subtype = foulType.ToHubFoulSubtype(),
                           IsCompensated = isCompensated,
                           SourceFoulId = sourceFoulId
                       };

            // The foul links only when all of these hold. The action it is positioned against is a
            // Double foul at the same period time. That foul's FoulOn player is the person now
            // being charged. Its container has no LinkedFoul yet. For example, A fouls B (Double),
            // and then B's DoublePersonal inserted next to it joins A's container. A second such
            // foul would not link.
            if (foulType == ActionSubtypeDto.DoublePersonal &&
                _actions.GetAction(position.GameActionId) is FoulViewModel doubleFoul &&
                foul.InGameTime.PeriodTime == doubleFoul.InGameTime.PeriodTime &&
                doubleFoul.Subtype == FoulSubtype.Double &&
                doubleFoul.Container is FoulContainerViewModel containerViewModel &&
                containerViewModel.FoulOn?.Player?.Id == personId &&
                containerViewModel.LinkedFoul == null)
            {
                containerViewModel.LinkedFoul = foul;
                // The foul shares the double foul's container instead of having its own.
                foul.Container = containerViewModel;
            }

            InsertGameAction(foul, position);

            // This hard cast requires the foul to end up in a FoulContainerViewModel after
            // insertion, and it throws otherwise.
            var container = (FoulContainerViewModel)foul.Container;
            var isVisible = ShouldFoulBeVisible(foulType, foul.SourceFoulId);
            // An update is raised only when visibility actually changes.
            if (container.IsVisible != isVisible)
            {
                container.IsVisible = isVisible;
                RaiseContainerUpdated(container);
            }
        }

        public void EditFoul(int foulId,
            GameActionTimeInfoDto actionTime,
            CourtLocationInfoDto location,
            TeamIdDto teamId,
            long? personId,
            PersonRoleDto? personRole,
            ActionSubtypeDto foulType,
            bool isCompensated,
            AwardedFreeThrows? freeThrowCount)
        {
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            // The period time is read before the edit so the container can be moved if its time
            // changes.
            var periodTime = foul.Container.GameTime.PeriodTimeInMilliseconds;

            foul.TeamId = teamId;
            foul.Subtype = foulType.ToHubFoulSubtype();
            foul.InGameTime = actionTime.ToHubInGameTime();
            foul.Person = GetPerson(teamId, personRole, personId);
            foul.FieldLocation = location != null ? location.ToHubActionPosition() : null;
            foul.IsCompensated = isCompensated;
            foul.AwardedFreeThrowsCount = freeThrowCount;

            var container = foul.Container as FoulContainerViewModel;

            // A turnover in the foul's container gets the same team, player and time as the foul,
            // not the opponent.
            if (container?.Turnover != null)
            {
                container.Turnover.Player = foul.Player;
                container.Turnover.TeamId = foul.TeamId;
                container.Turnover.InGameTime = foul.InGameTime;
            }

            // Only an edit of the master foul rewrites FoulOn, so editing the linked foul leaves
            // the master's fouled player untouched.
            if (container?.FoulOn != null && foulId == container.MasterActionId)
            {
                container.FoulOn.TeamId = foul.TeamId.Opponent();
                container.FoulOn.InGameTime = foul.InGameTime;
            }

            // LinkedFoulOn is resynced from LinkedFoul on every edit, whichever foul was edited.
            if (container?.LinkedFoulOn != null && container.LinkedFoul != null)
            {
                container.LinkedFoulOn.TeamId = container.LinkedFoul.TeamId.Opponent();
                container.LinkedFoulOn.InGameTime = container.LinkedFoul.InGameTime;
            }

            RaiseContainerUpdated(foul.Container);

            if (periodTime != null)
            {
                RaiseContainerMoveIfNeeded(periodTime.Value, foul.Container);
            }

            // Zero is sent as the container id when the foul's container is not a foul container.
            Events?.RaiseFoulEdited(foulId, container?.Id ?? 0);

            // The free-throw container keeps a foul reference, which is replaced with the edited
            // foul.
            var freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(c => c.FoulId == foulId);
            if (freeThrowContainer != null)
            {
                freeThrowContainer.Foul = foul;
                RaiseContainerUpdated(freeThrowContainer);
            }
        }

        public void AddFoulOn(int foulOnId, int foulId, long playerId)
        {
            var foulContainer = GetGameActionContainer<FoulContainerViewModel>(foulId);
            // The foul is fetched by id because foulId may be the container's linked foul rather
            // than its master.
            var foul = _actions.GetAction<FoulViewModel>(foulId);
            // The fouled player belongs to the team opposing the foul.
            var player = GetPlayer(foul.TeamId.Opponent(), playerId);
            var foulOn = new FoulOnViewModel(foulOnId, foul, player);

            AddGameAction(foulOn);

            // A foulId that is not the master means the linked foul was fouled, so the slot is
            // LinkedFoulOn.
            if (foulContainer.MasterActionId != foulId)
            {
                foulContainer.LinkedFoulOn = foulOn;
            }
            else
            {
                foulContainer.FoulOn = foulOn;
            }

            foulOn.Container = foulContainer;

            RaiseContainerUpdated(foulContainer);

            // The fouled player's id is mirrored into the free-throw container, if one exists for
            // this foul.
            SetFoulOnFreeThrowContainer(foulId, playerId);
        }

        public void EditFoulOn(int foulOnId, long playerId)
        {
            var foulOn = _actions.GetAction<FoulOnViewModel>(foulOnId);
            var foulContainer = (FoulContainerViewModel)foulOn.Container;

            var foul = _actions.GetAction<FoulViewModel>(foulOn.FoulId);
            // Team and common attributes are refreshed from the foul with the team flipped before
            // the player lookup uses foulOn.TeamId.
            foulOn.CopyCommonAttributes(foul, isTeamOpposite: true);
            foulOn.Player = GetPlayer(foulOn.TeamId, playerId);

            RaiseContainerUpdated(foulOn.Container);

            // A null container passes the cast above, so this check skips the free-throw update
            // for a fouled player without a container.
            if (foulContainer != null)
            {
                SetFoulOnFreeThrowContainer(foulOn.FoulId, playerId);
            }
        }

        private void SetFoulOnFreeThrowContainer(int foulId, long playerId)
        {
            var freeThrowContainer = _actionsLog.FindContainer<FreeThrowContainerViewModel>(c => c.FoulId == foulId);

            // Nothing happens when no free-throw container refers to the foul.
            if (freeThrowContainer == null) return;

            freeThrowContainer.FoulOnPlayerId = playerId;
            RaiseContainerUpdated(freeThrowContainer);
        }
    }
}
