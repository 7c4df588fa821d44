/*
 * Applies jump ball, participation and substitution changes to the match's action log. Each change
 * turns incoming DTOs into view models, wraps them in containers, then appends the container or
 * inserts it at a relative position, and raises container-updated events. Every participation
 * change ends in RecalculateParticipations, which walks the participation containers in log order.
 * That walk rebuilds each player's first-registered period and the running participant totals.
 * Substitution adds refresh players on court from the last substitution container, or from the
 * starting five if there is none. Inserts also rerun the legacy on-court and substitution-flag
 * recalculations.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    using System;
    using System.Linq;
    using QuadeTra.LiveStats.Aggregation;
    using QuadeTra.LiveStats.Basketball.DataContracts;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
    using QuadeTra.LiveStats.Basketball.DataTransfer;
    using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
    using QuadeTra.LiveStats.Basketball.Hubs.Match.GameMessages;
    using QuadeTra.LiveStats.Domain;
    using DataContracts = QuadeTra.LiveStats.Basketball.DataContracts.Events;

    public sealed partial class MatchValue : AggregatedValueBase, IDisposable
    {
        /// <summary>
        /// Reassigns both jumpers and the winner on an existing jump ball container.
        /// SetWonLostPlayers is called only after the players and both team ids are set, so it
        /// works from the new pairing before the update is raised.
        /// </summary>
        public void EditJumpBall(
            int jumpBallId,
            long team1Player,
            long team2Player,
            TeamIdDto winnerTeamId)
        {
            var container = GetGameActionContainer<ActionLogging.ContainerViewModels.JumpBallContainerViewModel>(jumpBallId);
            container.Team1Player = GetPlayer(TeamIdDto.Team1, team1Player);
            container.Team2Player = GetPlayer(TeamIdDto.Team2, team2Player);

            container.Won.TeamId = winnerTeamId;
            // The loser is always derived from the winner rather than passed in; a Team1 winner
            // makes Lost Team2.
            container.Lost.TeamId = winnerTeamId.Opponent();

            container.SetWonLostPlayers();

            RaiseContainerUpdated(container);
        }

        public void AddJumpBallSituation(
            int jumpBallSituationId,
            DataContracts.GameActionTimeInfoDto actionTime,
            ActionSubtypeDto reason,
            JumpBallSituationResolutionPlayerRequestDto playerRequest)
        {
            // Wraps the new action in its own container and attaches the player resolution
            // request. This append path sets the request; the insert path below does not.
            var action = new ActionLogging.ActionViewModels.JumpBall.JumpBallSituationViewModel(
                    jumpBallSituationId,
                    actionTime.ToHubInGameTime(),
                    reason.ToHubJumpBallSituationReason());

            // The cast assumes WrapInContainer returns a jump ball situation container; any other
            // type throws InvalidCastException.
            var container = (ActionLogging.ContainerViewModels.JumpBallSituationContainerViewModel)action.WrapInContainer();
            container.SetResolutionRequest(playerRequest);

            // The action is registered before its container is appended, in the same order the
            // insert path uses.
            AddGameAction(action);
            AddContainer(action.Container);
        }

        public void InsertJumpBallSituation(
            DataContracts.GameActionRelativePositionDto position,
            int jumpBallSituationId,
            DataContracts.GameActionTimeInfoDto actionTime,
            ActionSubtypeDto reason)
        {
            var action = new ActionLogging.ActionViewModels.JumpBall.JumpBallSituationViewModel(
                    jumpBallSituationId,
                    actionTime.ToHubInGameTime(),
                    reason.ToHubJumpBallSituationReason());

            var container = (ActionLogging.ContainerViewModels.JumpBallSituationContainerViewModel)action.WrapInContainer();

            AddGameAction(action);
            InsertContainer(position, container);
        }

        public void EditJumpBallSituation(
            int jumpBallSituationId,
            DataContracts.GameActionTimeInfoDto actionTime,
            ActionSubtypeDto reason)
        {
            // The old period time is read before InGameTime is overwritten so
            // RaiseContainerMoveIfNeeded can compare old and new positions.
            var action = _actions.GetAction<ActionLogging.ActionViewModels.JumpBall.JumpBallSituationViewModel>(jumpBallSituationId);
            int? oldTime = action.Container.GameTime.PeriodTimeInMilliseconds;

            action.InGameTime = actionTime.ToHubInGameTime();
            action.Reason = reason.ToHubJumpBallSituationReason();

            RaiseContainerUpdated(action.Container);

            // A container with no period time raises only the update, never a move.
            if (oldTime.HasValue)
            {
                RaiseContainerMoveIfNeeded(oldTime.Value, action.Container);
            }
        }

        /// <summary>
        /// Starts a participation with no players yet at the given time. Its container is seeded
        /// with the previous totals before the full recalculation replaces them.
        /// </summary>
        public void AddParticipation(
            int gameActionId,
            DataContracts.GameActionTimeInfoDto gameActionTime)
        {
            var time = gameActionTime.ToHubInGameTime();

            var participation = new ActionLogging.ActionViewModels.Participation.ParticipationViewModel(gameActionId, time);

            var container = CreateParticipationContainerViewModel(time);
            container.Participation = participation;

            AddGameAction(participation);
            AddContainer(container);

            RecalculateParticipations();
        }

        public void AddPlayerParticipation(
            int participationActionId,
            long playerId,
            TeamIdDto teamId)
        {
            var container = GetGameActionContainer<ActionLogging.ContainerViewModels.ParticipationContainerViewModel>(participationActionId);

            // If the container holds no participation, nothing changes here, but the update and
            // recalculation still run.
            container.Participation?.AddParticipation(playerId, teamId);

            RaiseContainerUpdated(container);

            RecalculateParticipations();
        }

        public void RemovePlayerParticipation(
            int participationActionId,
            long playerId,
            TeamIdDto teamId)
        {
            var container = GetGameActionContainer<ActionLogging.ContainerViewModels.ParticipationContainerViewModel>(participationActionId);

            container.Participation?.RemoveParticipation(playerId, teamId);

            RaiseContainerUpdated(container);

            RecalculateParticipations();
        }

        public void EditParticipation(
            int participationActionId,
            DataContracts.GameActionTimeInfoDto gameActionTime,
            long[] team1Players,
            long[] team2Players)
        {
            var container = GetGameActionContainer<ActionLogging.ContainerViewModels.ParticipationContainerViewModel>(participationActionId);
            // Unlike add and remove, an edit on a container without a participation returns early,
            // with no event and no recalculation.
            if (container.Participation == null)
            {
                return;
            }

            container.Participation.InGameTime = gameActionTime.ToHubInGameTime();
            container.Participation.EditPlayers(team1Players, team2Players);
            // Edits and inserts mark the participation confirmed; the bare add path leaves the
            // flag untouched.
            container.Participation.IsConfirmed = true;

            RaiseContainerUpdated(container);

            RecalculateParticipations();
        }

        public void InsertParticipation(
            int participationActionId,
            DataContracts.GameActionRelativePositionDto position,
            DataContracts.GameActionTimeInfoDto gameActionTime,
            long[] team1Players,
            long[] team2Players)
        {
            var time = gameActionTime.ToHubInGameTime();

            // Inserted participations arrive with their full player lists, unlike
            // AddParticipation, which starts empty.
            var action = new ActionLogging.ActionViewModels.Participation.ParticipationViewModel(participationActionId, time, team1Players, team2Players);

            var container = CreateParticipationContainerViewModel(time);
            container.Participation = action;
            container.Participation.IsConfirmed = true;

            AddGameAction(action);
            InsertContainer(position, container);

            RecalculateParticipations();
        }

        /// <summary>
        /// Throws ArgumentNullException for a null time. Otherwise it copies the totals of the last
        /// participation container in the log, or empty arrays if there is none, so the new
        /// container shows sensible totals before RecalculateParticipations runs.
        /// </summary>
        private ActionLogging.ContainerViewModels.ParticipationContainerViewModel CreateParticipationContainerViewModel(
            InGameTimeViewModel gameActionTime)
        {
            ArgumentNullException.ThrowIfNull(gameActionTime, nameof(gameActionTime));

            var lastVm = GetContainers()
                .OfType<ActionLogging.ContainerViewModels.ParticipationContainerViewModel>()
                .LastOrDefault();

            return new ActionLogging.ContainerViewModels.ParticipationContainerViewModel(gameActionTime)
            {
                Team1TotalParticipantsAfter = lastVm?.Team1TotalParticipantsAfter ?? Array.Empty<long>(),
                Team2TotalParticipantsAfter = lastVm?.Team2TotalParticipantsAfter ?? Array.Empty<long>()
            };
        }

        /// <summary>
        /// Rebuilds all participation state from scratch. Each player is reset to period 1 for
        /// starters or to null, then each participation in log order gives unregistered players its
        /// period. Example with starters {5,7}: a period-2 participation listing 9 gives player 9
        /// period 2 and totals {9,5,7}. A later period-3 participation listing 9 and 11 keeps 9 at
        /// period 2, gives 11 period 3, and sets totals {9,11,5,7}.
        /// </summary>
        public void RecalculateParticipations()
        {
            // ToDictionary throws if a team lists the same player id twice.
            var team1Players = GetTeamPlayers(TeamIdDto.Team1).ToDictionary(k => k.Id, v => v);
            var team2Players = GetTeamPlayers(TeamIdDto.Team2).ToDictionary(k => k.Id, v => v);

            var team1StartingLineup = team1Players.Where(x => x.Value.IsStarter).Select(x => x.Key).ToArray();
            var team2StartingLineup = team2Players.Where(x => x.Value.IsStarter).Select(x => x.Key).ToArray();

            foreach (var player in team1Players)
            {
                // Resetting every player first means a removed or edited participation no longer
                // leaves a stale period behind.
                player.Value.ParticipationRegisteredOn = team1StartingLineup.Contains(player.Key)
                    ? new Period(1, false)
                    : null;
            }

            foreach (var player in team2Players)
            {
                player.Value.ParticipationRegisteredOn = team2StartingLineup.Contains(player.Key)
                    ? new Period(1, false)
                    : null;
            }

            ActionLogging.ContainerViewModels.ParticipationContainerViewModel lastVm = null;

            // lastVm advances only past containers that hold a participation, so a null one
            // neither breaks the running totals nor becomes their baseline.
            foreach (var participation in GetContainers().OfType<ActionLogging.ContainerViewModels.ParticipationContainerViewModel>())
            {
                if (participation.Participation == null)
                {
                    continue;
                }

                var period = participation.Participation.InGameTime.Period;

                foreach (var player in participation.Participation.Team1Players)
                {
                    // Ids not on the team roster get no period, but they still enter the totals
                    // below.
                    if (team1Players.TryGetValue(player, out var key))
                    {
                        // ??= keeps the earliest period in log order, and starters keep period 1.
                        key.ParticipationRegisteredOn ??= period;
                    }
                }

                foreach (var player in participation.Participation.Team2Players)
                {
                    if (team2Players.TryGetValue(player, out var key))
                    {
                        key.ParticipationRegisteredOn ??= period;
                    }
                }

                // Totals are the union of this participation's players, the previous totals and
                // the starters, with duplicates removed and this participation's players listed
                // first.
                participation.Team1TotalParticipantsAfter = participation.Participation.Team1Players
                    .Concat(lastVm?.Team1TotalParticipantsAfter ?? Array.Empty<long>())
                    .Concat(team1StartingLineup)
                    .Distinct()
                    .ToArray();

                participation.Team2TotalParticipantsAfter = participation.Participation.Team2Players
                    .Concat(lastVm?.Team2TotalParticipantsAfter ?? Array.Empty<long>())
                    .Concat(team2StartingLineup)
                    .Distinct()
                    .ToArray();

                RaiseContainerUpdated(participation);

                lastVm = participation;
            }

            // Full player arrays are published for both teams; if Events is null, nothing is
            // raised.
            Events?.RaisePlayersUpdated(TeamIdDto.Team1, team1Players.Select(x => x.Value).ToArray());
            Events?.RaisePlayersUpdated(TeamIdDto.Team2, team2Players.Select(x => x.Value).ToArray());
        }

        /// <summary>
        /// Legacy single-team substitution. The backward search skips containers of the same group,
        /// such as the other team's half of one substitution event, so the baseline passed on is
        /// the latest earlier substitution group.
        /// </summary>
        public void AddSubstitution(
            DataContracts.GameActionTimeInfoDto gameActionTime,
            TeamIdDto teamId,
            Guid substitutionGroupId,
            PlayerSubstitutionDto[] playerSubstitutions)
        {
            var last = _actionsLog.ReverseEnumerate()
                                  .OfType<ActionLogging.ContainerViewModels.SubstitutionsContainerViewModel>()
                                  .FirstOrDefault(s => s.SubstitutionGroupId != substitutionGroupId);

            AddContainer(CreateLegacySubstitutionsContainerViewModel(gameActionTime, teamId, substitutionGroupId, playerSubstitutions, last));

            // Any substitution moves the match messages into the in-progress state.
            _gameMessagesManager.SetMatchInProgress(Events);
        }

        public void AddSubstitutions(
             DataContracts.GameActionTimeInfoDto gameActionTime,
             Guid substitutionGroupId,
             PlayerSubstitutionDto[] team1PlayerSubstitutions,
             long[] team1PlayersOnCourt,
             PlayerSubstitutionDto[] team2PlayerSubstitutions,
             long[] team2PlayersOnCourt)
        {

            // A team gets a container only when it has substitutions. Both containers share the
            // group id and carry both teams' on-court lists.
            if (team1PlayerSubstitutions.Length != 0)
            {
                // The team's own on-court list is passed first, followed by the Team1 and Team2
                // lists that every container stores.
                var team1SubstitutionsContainerViewModel = CreateSubstitutionsContainerViewModel(
                    gameActionTime,
                    TeamIdDto.Team1,
                    substitutionGroupId,
                    team1PlayerSubstitutions,
                    team1PlayersOnCourt,
                    team1PlayersOnCourt,
                    team2PlayersOnCourt);
                AddContainer(team1SubstitutionsContainerViewModel);
            }

            if (team2PlayerSubstitutions.Length != 0)
            {
                var team2SubstitutionsContainerViewModel = CreateSubstitutionsContainerViewModel(
                gameActionTime,
                TeamIdDto.Team2,
                substitutionGroupId,
                team2PlayerSubstitutions,
                team2PlayersOnCourt,
                team1PlayersOnCourt,
                team2PlayersOnCourt);
                AddContainer(team2SubstitutionsContainerViewModel);
            }

            _gameMessagesManager.SetMatchInProgress(Events);

            // Runs after both containers are appended, so the last substitution container it finds
            // belongs to this group.
            UpdatePlayersOnCourt();

        }

        /// <summary>
        /// Applies the last substitution container's on-court lists to both teams. With no
        /// substitution container it falls back to each team's starting five, whose FindContainer
        /// result is used directly. If the last container has an empty Team1 list, neither branch
        /// runs and players on court stay as they were.
        /// </summary>
        private void UpdatePlayersOnCourt()
        {
            // Update players on court

            var lastSub = _actionsLog.FindLastContainer<ActionLogging.ContainerViewModels.SubstitutionsContainerViewModel>();
            // Only the Team1 list is checked before both teams' lists are applied.
            if (lastSub != null && lastSub.Team1PlayersOnCourt.Any())
            {
                // Based on the substituions
                ChangePlayersOnCourt(TeamIdDto.Team1, lastSub.Team1PlayersOnCourt.ToArray());
                ChangePlayersOnCourt(TeamIdDto.Team2, lastSub.Team2PlayersOnCourt.ToArray());
            }
            else if (lastSub == null)
            {
                // Based on the starting 5
                ChangePlayersOnCourt(
                    TeamIdDto.Team1,
                    _actionsLog.FindContainer<ActionLogging.ContainerViewModels.StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team1).Starters.Select(p => p.Id).ToArray());
                ChangePlayersOnCourt(
                    TeamIdDto.Team2,
                    _actionsLog.FindContainer<ActionLogging.ContainerViewModels.StartingFiveContainerViewModel>(c => c.Team == TeamIdDto.Team2).Starters.Select(p => p.Id).ToArray());
            }
        }

        public void InsertSubstitution(
            DataContracts.GameActionRelativePositionDto position,
            DataContracts.GameActionTimeInfoDto gameActionTime,
            TeamIdDto teamId,
            Guid substitutionGroupId,
            PlayerSubstitutionDto[] playerSubstitutions)
        {
            // Resolves the anchor container the new one is positioned against.
            var insertedActionContainer = GetGameActionContainer<ActionLogging.ContainerViewModels.GameActionContainerViewModel>(position.GameActionId);

            // The backward walk starts at the anchor. Skip(1) drops the first container it yields
            // unless the insert goes After, because for a Before insert the anchor ends up
            // following the new container. Same-group containers are skipped as in
            // AddSubstitution.
            var nextSubstitutionGroup = _actionsLog.ReverseEnumerateFrom(insertedActionContainer.Id)
                .Skip(position.Order != RelativeOrderDto.After ? 1 : 0)
                .OfType<ActionLogging.ContainerViewModels.SubstitutionsContainerViewModel>()
                .FirstOrDefault(s => s.SubstitutionGroupId != substitutionGroupId);

            var container = CreateLegacySubstitutionsContainerViewModel(
                gameActionTime,
                teamId,
                substitutionGroupId,
                playerSubstitutions,
                nextSubstitutionGroup);

            InsertContainer(position, container);

            // An insert in the middle changes the baseline of every later legacy container, so
            // on-court lists and then substitution flags are recomputed across the log.
            RecalculateLegacySubstitutionContainersPlayersOnCourt();
            RecalculateSubstitutionFlags();
        }

        public void InsertSubstitutions(
            DataContracts.GameActionRelativePositionDto position,
            DataContracts.GameActionTimeInfoDto gameActionTime,
            Guid substitutionGroupId,
            PlayerSubstitutionDto[] team1PlayerSubstitutions,
            PlayerSubstitutionDto[] team2PlayerSubstitutions,
            long[] team1PlayersOnCourt,
            long[] team2PlayersOnCourt)
        {
            // team1Sub is read only when the Team1 array is non-empty, so the default value for an
            // empty array is never dereferenced.
            var team1Sub = team1PlayerSubstitutions.FirstOrDefault();
            // When Team1 has substitutions, the Team2 container is anchored After the action whose
            // id is the first Team1 substitution id. Otherwise Team2 reuses the caller's position.
            // Example: Team1 ids [40, 41] put Team2 After action 40.
            var containerId = team1PlayerSubstitutions.Length != 0 ? team1Sub.SubstitutionId : position.GameActionId;
            var relativeOrder = team1PlayerSubstitutions.Length != 0 ? RelativeOrderDto.After : position.Order;

            if (team1PlayerSubstitutions.Length != 0)
            {
                var team1Container = CreateSubstitutionsContainerViewModel(
                     gameActionTime,
                     TeamIdDto.Team1,
                     substitutionGroupId,
                     team1PlayerSubstitutions,
                     team1PlayersOnCourt,
                     team1PlayersOnCourt,
                     team2PlayersOnCourt);

                InsertContainer(position, team1Container);
            }

            // Only Team2's array is null-checked; Team1's is read through Length above.
            if (team2PlayerSubstitutions is not null &&
                team2PlayerSubstitutions.Any())
            {
                var team2Container = CreateSubstitutionsContainerViewModel(
                    gameActionTime,
                    TeamIdDto.Team2,
                    substitutionGroupId,
                    team2PlayerSubstitutions,
                    team2PlayersOnCourt,
                    team1PlayersOnCourt,
                    team2PlayersOnCourt);

                var team2Position = new DataContracts.GameActionRelativePositionDto()
                {
                    Order = relativeOrder,
                    GameActionId = containerId
                };

                InsertContainer(team2Position, team2Container);
            }

            // Players on court are refreshed first, then legacy containers, then flags, the same
            // order InsertSubstitution ends with.
            UpdatePlayersOnCourt();
            RecalculateLegacySubstitutionContainersPlayersOnCourt();
            RecalculateSubstitutionFlags();
        }
    }
}
