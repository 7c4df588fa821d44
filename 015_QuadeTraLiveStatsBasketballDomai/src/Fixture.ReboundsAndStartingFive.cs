/*
 * Handles rebounds, starting fives and substitutions on the fixture aggregate, and recomputes the
 * second-chance and points-from-turnover flags of the shot that follows a changed action. The
 * internal command methods check match state, rules and inputs, then publish event DTOs. The
 * ApplyEvent and On... handlers change aggregate state: they link rebounds to shots, set starting
 * fives and on-court sets, and record substitution groups. Starting-five and substitution handlers
 * are wired to the EventDispatcher by the two Register methods. After a rebound is published,
 * possession is recalculated, and after a rebound edit so are the following foul and turnover.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    public sealed partial class Fixture : AggregateRoot<string>
    {
        /// <summary>
        /// Decides whether a shot by teamId counts as points from a turnover, judged from the
        /// action that GetPreviousPossessionChangingAction returns for actionFrom. If that action
        /// is a turnover, the answer is whether teamId is the opponent of the team that turned the
        /// ball over. Otherwise only a free throw can qualify: it takes the IsFromTurnover flag of
        /// a field goal by the same team. Example: team 2 turns over in period 2; a team 1 shot in
        /// period 2 gives true, a team 2 shot gives false.
        /// </summary>
        private bool IsPointsFromTurnoverOpportunity(TeamIdDto teamId, Period period, GameAction? actionFrom = null,
            bool freeThrow = false)
        {
            GameAction? previousAction = GetPreviousPossessionChangingAction(actionFrom);
            // Periods are compared by Number, so a turnover late in one period never credits a
            // shot in the next one. No previous action also gives false.
            if (previousAction is null || previousAction.Period.Number != period.Number)
                return false;

            if (previousAction is Turnover previousTurnover)
            {
                // The team that gets credit is the opponent of the team that lost the ball.
                return teamId == previousTurnover.Team.Opponent.Id;
            }

            // free throw can be awarded 2 free shots after the shot (1 when successful, 2  when missed). That's the reason why
            // awarding either point from the turnover, or second chance has to looked up from shot, there gameAction is passed.
            return previousAction is FieldGoal previousFieldGoal
                   && previousFieldGoal.Team.Id == teamId
                   && freeThrow
                   && previousFieldGoal.IsFromTurnover;
        }

        /// <summary>
        /// Raises an error through ErrorCode.Throw unless the match is in PreGame or InGame and a
        /// current period exists. Both conditions share one message.
        /// </summary>
        private void CheckFreeThrowCanBeRegistered()
        {
            // NOTE: in this case we'll be delivering a very ambiguous message.
            if (MatchState.NotIn(MatchState.PreGame, MatchState.InGame) || ReferenceEquals(CurrentPeriod, null))
            {
                ErrorCode.FreeThrowCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase
                    .Throw(Properties.Resources.FreeThrowCannotBeRegisteredIfMatchIsNotStartedOrIsNotInPreGamePhase);
            }
        }

        /// <summary>
        /// Finds the shot that comes after fromActionId and refreshes its qualifiers. TakeWhile
        /// keeps the start action even if it is a shot, then keeps the non-shot actions after it
        /// and stops at the next shot. LastOrDefault gives the last action before that shot.
        /// Example: actions rebound 10, foul 11, shot 12 with fromActionId 10 give foul 11, and
        /// NextPrimary of it is shot 12.
        /// </summary>
        private void UpdateQualifiersForFollowingShot(int fromActionId)
        {
            var followingShot = _gameActions.EnumerateFrom(fromActionId)
                .TakeWhile(ga => ga.Id == fromActionId || !(ga is Shot))
                .LastOrDefault();

            // Nothing was enumerated, so there is no action to work from.
            if (followingShot is null)
            {
                return;
            }

            // The next primary action is not a shot, so there is no qualifier to recompute.
            if (_gameActions.NextPrimary(followingShot) is not Shot shot)
                return;

            // Both flags are computed from the action just before the shot, not from the shot
            // itself. This keeps the shot from being its own previous action.
            bool isSecondChance = IsSecondChanceOpportunity(shot.Team.Id, shot.Period, followingShot);
            bool isPointsFromTurnover =
                IsPointsFromTurnoverOpportunity(shot.Team.Id, shot.Period, followingShot, shot is FreeThrow);

            // An edit event is published only when at least one flag differs. This avoids no-op
            // edits in the event stream.
            bool needToUpdateShot = shot.IsFromTurnover != isPointsFromTurnover || shot.IsSecondChance != isSecondChance;

            if (!needToUpdateShot)
            {
                return;
            }

            // Shots without a PlayerId, and any other Shot subtype, match no case, so no edit is
            // published for them.
            switch (shot)
            {
                case FieldGoal fieldGoal when fieldGoal.PlayerId.HasValue:
                    // Every other field is copied from the existing field goal, so the edit
                    // changes only the two recomputed qualifiers.
                    PublishEvent(new FieldGoalEditedEventDto(
                        Id,
                        fieldGoal.Id,
                        fieldGoal.GameTime.ToDto(),
                        fieldGoal.Team.Id,
                        fieldGoal.PlayerId.Value,
                        fieldGoal.Succeeded,
                        fieldGoal.IsFastBreak,
                        fieldGoal.Location.ToDto(),
                        fieldGoal.ShotType,
                        isSecondChance,
                        isPointsFromTurnover
                    ));
                    break;
                case FreeThrow freeThrow when freeThrow.PlayerId.HasValue:
                {
                    // Foul link, sequence position and set id are carried over unchanged, so the
                    // free throw stays in its sequence.
                    PublishEvent(new FreeThrowEditedEventDto(
                        Id,
                        freeThrow.Id,
                        freeThrow.GameTime.ToDto(),
                        freeThrow.FoulId,
                        freeThrow.SequenceLength,
                        freeThrow.SequenceNo,
                        freeThrow.Team.Id,
                        freeThrow.PlayerId.Value,
                        freeThrow.Succeeded,
                        freeThrow.SetId,
                        isSecondChance,
                        isPointsFromTurnover,
                        freeThrow.IsFastBreak
                    ));
                    break;
                }
            }
        }

        /// <summary>
        /// Validates and publishes a user rebound for a shot. The checks run in this order: clock,
        /// game time if the ruleset requires it, match state, that the shot exists, team, active
        /// player, the dead-ball player rule, and whether the shot accepts a rebound at this time
        /// for this team. The event is published only after every check passes. Possession is then
        /// recalculated and the shot–rebound relations are checked again.
        /// </summary>
        internal void RegisterRebound(int shotActionId, ClockTime clockTime, TeamIdDto teamId, long? playerId,
            bool isDeadBall)
        {
            ArgumentNullException.ThrowIfNull(clockTime);

            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            CheckCanRegisterRebound(isDeadBall);

            var shotAction = GetGameAction<Shot>(shotActionId);
            var team = GetTeam(teamId);
            if (playerId is not null)
            {
                team.CheckPlayerIsActive(playerId.Value);
                // A dead-ball rebound belongs to the team only. This error is raised after the
                // active-player check, so an inactive player is reported first.
                if (isDeadBall)
                {
                    throw ErrorCode.DeadBallReboundCannotBeAllocatedToPlayer
                        .Exception(Properties.Resources.DeadBallReboundCannotBeAllocatedToPlayer);
                }
            }

            // Leaves it to the shot to reject rebounds it cannot take at this game time or for
            // this team.
            shotAction.CheckReboundCanBeAdded(clockTime.GameTime, team);

            var actionNo = NextActionNo();
            var reboundEvent = new ReboundRegisteredEventDto(Id, actionNo,
                GetActionTime(clockTime), shotActionId, teamId, playerId, isDeadBall, false);

            PublishEvent(reboundEvent);
            ReCalculatePossession();
            ValidatePreviousShotAndReboundRelation();
        }

        /// <summary>
        /// When dead-ball rebound registration is on, a live rebound is refused in PreGame or while
        /// the current period is Pending, but a dead-ball rebound is allowed then. Both kinds still
        /// need PreGame or InGame and a current period. When the setting is off, the general
        /// game-action check applies instead.
        /// </summary>
        private void CheckCanRegisterRebound(bool isDeadBall)
        {
            if (GameRules.IsDeadBallReboundsRegistrationEnabled)
            {
                if (!isDeadBall)
                {
                    if (MatchState.In(MatchState.PreGame) || CurrentPeriodState == PeriodState.Pending)
                    {
                        throw ErrorCode.OnlyDeadBallReboundsCanBeRegisteredWhenPeriodIsNotStarted
                            .Exception(Properties.Resources.OnlyDeadBallReboundsCanBeRegisteredWhenPeriodIsNotStarted);
                    }
                }
                
                // NOTE: in this case we'll be delivering a very ambiguous message.
                if (MatchState.NotIn(MatchState.PreGame, MatchState.InGame) || ReferenceEquals(CurrentPeriod, null))
                {
                    ErrorCode.DeadBallReboundCanBeRegisteredIfGameIsStartedOrPregame
                        .Throw(Properties.Resources.DeadBallReboundCanBeRegisteredIfGameIsStartedOrPregame);
                }
            }
            else
            {
                CheckCanRegisterGameActions();
            }
        }

        /// <summary>
        /// Builds the rebound the event describes and links it to its shot. System-added rebounds
        /// become AutoRebound, with no player and the shot's game time. User rebounds become
        /// UserRebound, with the event's player and game time. Setting shotAction.Rebound before
        /// AddGameAction makes the shot see its rebound once the action is in the list.
        /// </summary>
        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            var shotAction = GetGameAction<Shot>(@event.ShotId);
            Rebound rebound = @event.IsAddedBySystem
                ? new AutoRebound(@event.GameActionId, shotAction, @event.IsDeadBall, shotAction.GameTime,
                    GetTeam(@event.TeamId))
                : new UserRebound(@event.GameActionId, shotAction, @event.PlayerId, @event.IsDeadBall, @event.GameTime.ToDomain(),
                    GetTeam(@event.TeamId));
            shotAction.Rebound = rebound;
            AddGameAction(rebound);
        }

        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            var freeThrow = GetGameAction<FreeThrow>(@event.FreeThrowId);
            // Free-throw auto rebounds are never dead-ball, take the free throw's game time and go
            // to the shooter's own team.
            var rebound = new AutoRebound(@event.GameActionId, freeThrow, false, freeThrow.GameTime,
                freeThrow.Team);
            freeThrow.Rebound = rebound;
            AddGameAction(rebound);
        }

        /// <summary>
        /// Edits a user rebound's time, team and player. Game time, when given, is checked against
        /// the shot it rebounds. The action time comes from the rebound's own period, not the
        /// current one, so a rebound from an earlier period stays in that period.
        /// </summary>
        internal void EditRebound(int reboundId, ClockTime clockTime, TeamIdDto teamId, int? playerId)
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            CheckCanInsertOrEditGameActions();

            var rebound = GetGameAction<UserRebound>(reboundId);

            if (clockTime.GameTime is not null)
            {
                rebound.Shot.ValidateReboundClockTime(clockTime.GameTime.Value);
            }

            Team team = GetTeam(teamId);
            if (playerId is not null)
            {
                team.CheckPlayerIsActive(playerId.Value);
            }

            var reboundEditedEvent = new ReboundEditedEventDto(
                Id, 
                reboundId, 
                rebound.Period.GetActionTime(clockTime), 
                rebound.Shot.Id, 
                teamId, 
                playerId, 
                false);

            PublishEvent(reboundEditedEvent);
            // A change of rebounding team can change who has the ball afterwards, so the foul,
            // possession and turnover after this rebound are recalculated before overall
            // possession.
            RecalculateNextFoulPossessionAndTurnover(rebound);
            ReCalculatePossession();
        }

        /// <summary>
        /// Overwrites clock time, team, dead-ball flag and player in place. The link to the shot is
        /// left unchanged.
        /// </summary>
        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            var rebound = GetGameAction<UserRebound>(@event.GameActionId);
            rebound.SetGameClockTime(@event.GameTime.GameTime);
            rebound.SetTeam(GetTeam(@event.TeamId));
            rebound.IsDeadBall = @event.IsDeadBall;
            rebound.PlayerId = @event.PlayerId;
        }

        /// <summary>
        /// Publishes that a shot has no rebound. It checks only that game actions can be registered
        /// and that the shot exists, and it uses no action number.
        /// </summary>
        internal void AssignNoRebound(int shotId)
        {
            CheckCanRegisterGameActions();
            var shotAction = GetGameAction<Shot>(shotId);
            PublishEvent(new NoReboundAssignedEventDto(Id, shotAction.Id));
        }

        private void RegisterStartingFiveEventHandlers()
        {
            EventDispatcher.Register<StartingFiveUpdatedEventDto>(this, OnStartingFiveUpdated);
            EventDispatcher.Register<StartingFiveEditedEventDto>(this, OnStartingFiveEdited);
        }

        /// <summary>
        /// Sets starting fives, in PreGame only if the configuration restricts this. Null arrays
        /// count as empty sets for validation and comparison. Full validation is skipped when
        /// partial starting fives are allowed during setup.
        /// </summary>
        internal void SetStartingFive(long[] team1StartingFive, long[] team2StartingFive)
        {
            ValidateGameIsInPreGameStateForStartingFive();

            var team1StartingFiveSet = new ReadOnlySet<long>(team1StartingFive ?? Array.Empty<long>());
            var team2StartingFiveSet = new ReadOnlySet<long>(team2StartingFive ?? Array.Empty<long>());

            ValidateStartingFive(team1StartingFiveSet, team2StartingFiveSet);

            // When both sets equal the current starting fives, nothing is published, so sending
            // the same lineup again has no effect.
            if (team1StartingFiveSet == Team1.GetStartingFive()
                && team2StartingFiveSet == Team2.GetStartingFive())
            {
                return;
            }

            var startingFiveUpdatedEvent = new StartingFiveUpdatedEventDto(Id, team1StartingFive!, team2StartingFive!);
            PublishEvent(startingFiveUpdatedEvent);
        }

        /// <summary>
        /// Updating the starting five also puts those players on court directly. Participation is
        /// then recalculated for each team from the new sets.
        /// </summary>
        private void OnStartingFiveUpdated(StartingFiveUpdatedEventDto @event)
        {
            Team1.SetStartingFive(@event.Team1StartingFive);
            Team2.SetStartingFive(@event.Team2StartingFive);
            Team1.PlayersOnCourt = @event.Team1StartingFive.ToReadOnlySet();
            Team2.PlayersOnCourt = @event.Team2StartingFive.ToReadOnlySet();
            RecalculatePlayerParticipation(TeamIdDto.Team1);
            RecalculatePlayerParticipation(TeamIdDto.Team2);
        }

        /// <summary>
        /// Unlike SetStartingFive, this has no PreGame check and always validates both teams fully,
        /// whatever the partial-setup setting.
        /// </summary>
        internal void EditStartingFive(long[] team1StartingFive, long[] team2StartingFive)
        {
            var team1StartingFiveSet = new ReadOnlySet<long>(team1StartingFive ?? Array.Empty<long>());
            var team2StartingFiveSet = new ReadOnlySet<long>(team2StartingFive ?? Array.Empty<long>());
            Team1.ValidateStartingFive(team1StartingFiveSet);
            Team2.ValidateStartingFive(team2StartingFiveSet);
            var team1CurrentStartingFive = Team1.GetStartingFive();
            var team2CurrentStartingFive = Team2.GetStartingFive();

            if (team1StartingFiveSet == team1CurrentStartingFive
                && team2StartingFiveSet == team2CurrentStartingFive)
            {
                return;
            }

            var startingFiveUpdatedEvent =
                new StartingFiveEditedEventDto(Id, team1StartingFive!, team2StartingFive!);

            PublishEvent(startingFiveUpdatedEvent);
        }

        private void OnStartingFiveEdited(StartingFiveEditedEventDto @event)
        {
            Team1.SetStartingFive(@event.Team1StartingFive);
            Team2.SetStartingFive(@event.Team2StartingFive);

            // Players on court are reset to the starting five only while no substitution groups
            // exist. Once groups exist, the on-court sets are rebuilt from the groups below.
            if (_substitutionGroups.Count == 0)
            {
                // NOTE: We are not providing default substitutions for the starting five
                // so we are updating the players on the court to start at 0-0 (not at the starting five).
                Team1.PlayersOnCourt = @event.Team1StartingFive.ToReadOnlySet();
                Team2.PlayersOnCourt = @event.Team2StartingFive.ToReadOnlySet();
            }

            // Legacy code when substitution didn't exist as a thing.
            RecalculatePlayersOnCourtForLegacySubGroups();
            // Participation is recalculated last, after the on-court sets are final.
            RecalculatePlayerParticipation(TeamIdDto.Team1);
            RecalculatePlayerParticipation(TeamIdDto.Team2);
        }

        /// <summary>
        /// Team validation runs only when the configuration does not allow a partial starting five
        /// during game setup.
        /// </summary>
        private void ValidateStartingFive(ReadOnlySet<long> teamOne, ReadOnlySet<long> teamTwo)
        {
            if (!GameRuleset.Game.Configuration.CanDeclarePartialStartingFiveDuringGameSetup)
            {
                Team1.ValidateStartingFive(teamOne);
                Team2.ValidateStartingFive(teamTwo);
            }
        }

        /// <summary>
        /// Checks the stored starting fives rather than new input.
        /// </summary>
        private void ValidateCurrentStartingFive()
        {
            Team1.ValidateStartingFive(Team1.GetStartingFive());
            Team2.ValidateStartingFive(Team2.GetStartingFive());
        }

        /// <summary>
        /// Returns at once unless the configuration restricts starting-five selection to PreGame.
        /// It throws in any other match state.
        /// </summary>
        private void ValidateGameIsInPreGameStateForStartingFive()
        {
            if (!GameRuleset.Game.Configuration.IsStartingFiveSelectionRestrictedToPreGame)
            {
                return;
            }

            if (MatchState != MatchState.PreGame)
            {
                throw ErrorCode.StartingFiveCanBeUpdatedOnlyInPreGame.Exception(
                    Properties.Resources.StartingFiveCanBeUpdatedOnlyInPreGame);
            }
        }

        /// <summary>
        /// Each substitution event type is routed to the ApplyEvent overload that matches it.
        /// </summary>
        private void RegisterSubstitutionHandlers()
        {
            EventDispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionsRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionsEditedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<SubstitutionsInsertedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Takes each team's full requested on-court list and turns it into per-player Out and In
        /// entries. Example: on court {1,2,3,4,5} and requested {1,2,3,4,6} give Out 5 and In 6.
        /// Action numbers are given to all Out entries before In entries, and to team 1 before team
        /// 2.
        /// </summary>
        internal void RegisterSubstitution(ClockTime clockTime, Guid substitutionGroupId,
            long[] team1PlayersOnCourt, long[] team2PlayersOnCourt)
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            CheckCanRegisterSubstitutionOrParticipation();

            EnsureUniqueSubstitutionGroupId(substitutionGroupId);

            // Each team must end with between 2 and 5 players on court. These counts are checked
            // before the team-level player validation.
            if (team1PlayersOnCourt.Length > 5 || team2PlayersOnCourt.Length > 5)
            {
                throw ErrorCode.SubstitutionResultsInTooManyPlayersOnCourt.Exception(null);
            }

            if (team1PlayersOnCourt.Length < 2 || team2PlayersOnCourt.Length < 2)
            {
                throw ErrorCode.SubstitutionResultsInTooFewPlayersOnCourt.Exception(null);
            }

            // Calculate the delta to detect which player is going in and which one is going out.
            var team1 = GetTeam(TeamIdDto.Team1);
            var team2 = GetTeam(TeamIdDto.Team2);

            team1.ValidateSubstitutionPlayersOnCourt(team1PlayersOnCourt);
            team2.ValidateSubstitutionPlayersOnCourt(team2PlayersOnCourt);

            // Except works on sets, so a player listed twice in the request yields at most one
            // entry.
            var team1Exit = team1.PlayersOnCourt.Except(team1PlayersOnCourt).ToArray();
            var team1Entry = team1PlayersOnCourt.Except(team1.PlayersOnCourt).ToArray();

            var t1Subs = new List<PlayerSubstitutionDto>();
            // AddRange runs each Select at once, so NextActionNo is called only for real changes.
            // When nothing changes, no numbers are taken before the early return.
            t1Subs.AddRange(team1Exit.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.Out, id)));
            t1Subs.AddRange(team1Entry.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.In, id)));

            var team2Exit = team2.PlayersOnCourt.Except(team2PlayersOnCourt).ToArray();
            var team2Entry = team2PlayersOnCourt.Except(team2.PlayersOnCourt).ToArray();

            var t2Subs = new List<PlayerSubstitutionDto>();
            t2Subs.AddRange(team2Exit.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.Out, id)));
            t2Subs.AddRange(team2Entry.Select(id => new PlayerSubstitutionDto(NextActionNo(), SubstitutionTypeDto.In, id)));
            
            // If there is no delta, skip the game action.
            if (t1Subs.Count == 0 && t2Subs.Count == 0)
            {
                return;
            }

            // The event carries both the full on-court lists and the derived deltas. Its time
            // comes from the current period.
            PublishEvent(new SubstitutionsRegisteredEventDto
            {
                SubstitutionGroupId = substitutionGroupId,
                GameTime = CurrentPeriod.GetActionTime(clockTime),
                Team1PlayersOnCourt = team1PlayersOnCourt,
                Team2PlayersOnCourt = team2PlayersOnCourt,
                Team1PlayerSubstitutions = t1Subs.ToArray(),
                Team2PlayerSubstitutions = t2Subs.ToArray()
            });
        }

        /// <summary>
        /// Applies a legacy group for one team. It adds the player substitutions, flagged true,
        /// then stores the team's PlayersOnCourt in a group created or found with legacy set.
        /// Because the on-court set is read after AddPlayerSubstitutions, the stored set is
        /// whatever that call left behind.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            var gameTime = @event.GameTime.ToDomain();
            var team = GetTeam(@event.TeamId);

            AddPlayerSubstitutions(@event.PlayerSubstitutions, gameTime, team, @event.SubstitutionGroupId, true);

            GetOrCreateSubstitutionGroup(@event.SubstitutionGroupId, legacy: true)
                .SetPlayersOnCourt(@event.TeamId, GetTeam(@event.TeamId).PlayersOnCourt.ToArray());
        }
    }
}
