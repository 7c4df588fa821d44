/*
 * Builds a per-fixture basketball play-by-play from a stream of events and serves filtered
 * snapshots of it. The constructor routes each event type to a matching ApplyEvent overload. Each
 * handler gets the fixture's PlayByPlayValue from GetOrCreateAggregatedValue and changes it while
 * holding a lock on that value. GetPlayByPlay takes the same lock, walks the filtered actions,
 * groups them into periods and asks the players-on-court aggregator for each period's starters.
 * Child actions such as assists, blocks, rebounds, steals, fouled players, jump ball results and
 * offensive-foul turnovers are looked up and hung under a parent action, so the parent's event
 * must be applied first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using JumpBallResult = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.JumpBallResult;
using Timeout = QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.Timeout;
using FieldGoalRegisteredEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FieldGoalRegisteredEventDto;
using FreeThrowRegisteredEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.FreeThrowRegisteredEventDto;
using ShotRegisteredEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots.ShotRegisteredEventDto;
using PeriodStartedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl.PeriodStartedEventDto;
using PeriodFinishedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl.PeriodFinishedEventDto;
using MatchFinishedEventDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl.MatchFinishedEventDto;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay
{
    /// <summary>
    /// Read model keyed by fixture id: one PlayByPlayValue per fixture, created on first use by the
    /// base class and shared by every handler and by the query method.
    /// </summary>
    public class PlayByPlayReadModelAggregator : ReadModelAggregator<PlayByPlayValue>
    {
        /// <summary>
        /// Used only when building a snapshot, to fetch the starting players of each period that
        /// appears in the output.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;

        /// <summary>
        /// Every event type this read model reacts to is registered here; an event type left out is
        /// never applied, and its actions are missing from the play-by-play.
        /// </summary>
        public PlayByPlayReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, PlayersOnCourtReadModelAggregator playersOnCourtAggregator)
            : base(eventStreamSubscriber)
        {
            this.playersOnCourtAggregator = playersOnCourtAggregator;

            // Each Register call binds the ApplyEvent overload whose parameter matches the generic
            // type, so adding a new event means adding both a registration and an overload.
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);

            Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalShotTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<AssistEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<BlockEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<ReboundEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);

            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulDoubleRegisteredEventDto>(this, ApplyEvent);

            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionsRegisteredEventDto>(this, ApplyEvent);

            Dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);

            Dispatcher.Register<GameActionsMovedEventDto>(this, ApplyEvent);

            Dispatcher.Register<PeriodStartedEventDto>(this, ApplyEvent);
            Dispatcher.Register<PeriodFinishedEventDto>(this, ApplyEvent);

            Dispatcher.Register<MatchFinishedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Builds a snapshot by filtering the fixture's actions, dropping those outside the
        /// optional time range and starting a new PeriodPlayByPlay each time the period changes. A
        /// null range or null bound means no limit on that side.
        /// </summary>
        public Model.PlayByPlay GetPlayByPlay(string fixtureId, PlayByPlayFilterModel filter, MatchTimeRange timeRange = null, bool includeChildActions = true)
        {
            // Holding the fixture's lock for the whole build keeps a concurrent handler from
            // changing the list while it is enumerated.
            var pbp = GetOrCreateAggregatedValue(fixtureId);
            lock (pbp)
            {
                // Missing bounds widen to the extreme period times, so a null timeRange keeps
                // every filtered action.
                var timeFrom = timeRange?.From == null ? PeriodTime.MinimumPeriodTime() : timeRange.From;
                var timeTo = timeRange?.To == null ? PeriodTime.MaximumPeriodTime() : timeRange.To;

                var periods = new List<PeriodPlayByPlay>();
                QuadeTra.LiveStats.Basketball.Aggregators.Common.Period lastPeriodCalculated = null;

                var stats = new StatsSummaryAggregator();

                // Match-time bounds are used only for the end-of-period flag below; with no range
                // they span zero to TimeSpan.MaxValue, so every finished period counts as inside.
                var matchTimeFrom = timeRange?.From?.CalculateMatchTime(pbp.GameRules) ?? TimeSpan.Zero;
                var matchTimeTo = timeRange?.To?.CalculateMatchTime(pbp.GameRules) ?? TimeSpan.MaxValue;

                foreach (var gameActionBase in pbp.Filter(filter, includeChildActions))
                {
                    // Statistics are fed before the time-range check, so actions outside the range
                    // still reach the stats aggregator.
                    ProcessStats(stats, gameActionBase, includeChildActions);

                    // Both bounds are inclusive: an action exactly at timeFrom or timeTo is kept.
                    if (gameActionBase.Time.PeriodTime < timeFrom || gameActionBase.Time.PeriodTime > timeTo)
                        continue;

                    // A new period block opens whenever the included action's period differs from
                    // the previous included action's. If periods were interleaved in the filtered
                    // order, the same period would get more than one block.
                    if (lastPeriodCalculated != gameActionBase.Time.PeriodTime.Period)
                    {
                        lastPeriodCalculated = gameActionBase.Time.PeriodTime.Period;
                        // Starters are indexed by team and mapped to player objects from this
                        // fixture's rosters, so rosters must already be set up through
                        // TeamPlayersUpdated.
                        var starters = playersOnCourtAggregator.GetPeriodStarters(fixtureId, lastPeriodCalculated);
                        var team1Starters = starters[TeamIdDto.Team1].Select(pid => pbp.GetPlayer(TeamIdDto.Team1, pid)).ToArray();
                        var team2Starters = starters[TeamIdDto.Team2].Select(pid => pbp.GetPlayer(TeamIdDto.Team2, pid)).ToArray();

                        // Converts the zero clock point of this period into match time, so it can
                        // be checked against the requested match-time range.
                        var periodTime = new PeriodTime(lastPeriodCalculated.Number, lastPeriodCalculated.IsOvertime,
                                TimeSpan.Zero)
                            .CalculateMatchTime(pbp.GameRules);

                        // IsEndOfPeriodIncluded needs both a finished period and that period's
                        // zero-clock point inside the range. For example, with a range ending
                        // before that point, the end marker is left out even if the period has
                        // finished.
                        var period = new PeriodPlayByPlay(lastPeriodCalculated, team1Starters, team2Starters)
                        {
                            IsEndOfMatchPeriod = pbp.EndOfMatchPeriod != null && pbp.EndOfMatchPeriod == lastPeriodCalculated,
                            IsEndOfPeriodIncluded = pbp.FinishedPeriods.Contains(lastPeriodCalculated) && matchTimeFrom <= periodTime && periodTime <= matchTimeTo
                        };
                        periods.Add(period);
                    }
                    // Last() is the block just opened or matched above, so each action goes into
                    // the block of its own period.
                    periods.Last().AddGameAction(gameActionBase);
                }

                return new Model.PlayByPlay(periods);
            }
        }

        /// <summary>
        /// Exclude children for stats calculation if missing. We are now sending stats with including
        /// filter value and we always need to add the children stats (the parent might be not resulted
        /// only with its child to be shown) so we force the includeChildActions=false in the filter
        /// into the aggregator to process them accordingly.
        /// </summary>
        private static void ProcessStats(
            StatsSummaryAggregator statsSummaryAggregator,
            GameAction gameAction,
            bool includeChildActions)
        {
            // The parent action is always processed; the loop below adds its children only when
            // they were not already yielded by the filter itself.
            statsSummaryAggregator.Process(gameAction);
            if (!includeChildActions)
            {
                foreach (var gameActionChild in gameAction.GetChildren())
                {
                    statsSummaryAggregator.Process(gameActionChild);
                }
            }
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            var pbp = GetOrCreateAggregatedValue(@event.FixtureId);
            // Clearing takes the same fixture lock that the other updates use.
            lock (pbp)
            {
                pbp.Clear();
            }
        }

        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            // Only actions created or edited after this point build their GameTime with the new
            // rules; this handler does not touch existing actions.
            UpdatePlayByPlay(@event, pbp => { pbp.GameRules = @event.GameRules; });
        }

        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // Rosters are kept per team; later GetPlayer calls resolve player ids against
                // them.
                pbp.SetupTeamPlayers(@event.TeamId, @event.Players);
            });
        }

        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // Removal goes by action id alone, whatever the action type.
                pbp.RemoveGameAction(@event.GameActionId);
            });
        }

        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // FindGameAction returns null when no field goal has that id, and the event is
                // then ignored; the paint flag is updated on every match.
                var fieldGoal = pbp.FindGameAction<FieldGoal>((a) => a.Id == @event.GameActionId);
                if (fieldGoal != null)
                {
                    fieldGoal.InThePaint = IsInPaint(@event.Location.Area);
                    var goalType = @event.Location.Points.ToFieldGoalType();
                    // Scores are recalculated only when a made shot changes its point value. For
                    // example, a made two-pointer relocated behind the arc now counts three, while
                    // a missed shot relocated the same way changes no score.
                    if (goalType != fieldGoal.GoalType)
                    {
                        fieldGoal.GoalType = goalType;
                        if (fieldGoal.Succeeded)
                        {
                            pbp.RecalculateScores(fieldGoal.Id);
                        }
                    }
                }
            });
        }

        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The point value comes from the shot location, not from a separate field; the
                // player is attached later by FieldGoalAllocatedToPlayer.
                var fieldGoal = new FieldGoal(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.Succeeded, @event.Location.Points.ToFieldGoalType())
                {
                    InThePaint = IsInPaint(@event.Location.Area),
                };
                pbp.AddGameAction(fieldGoal);
                // Recalculated even for a miss, so the score path always sees the new action.
                pbp.RecalculateScores(fieldGoal.Id);
            });
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            // Player allocation comes as its own event after registration, so the field goal must
            // already exist under this id.
            UpdatePlayByPlay(@event, (pbp) => pbp.AssignPlayer(@event.GameActionId, @event.PlayerId));
        }

        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            // Only subtype and fast-break flag change; point value and success are left as
            // registered.
            UpdatePlayByPlay(@event, pbp => pbp.EditGameAction<FieldGoal>(@event.GameActionId, fg =>
            {
                fg.GoalSubtype = @event.ShotType.ToFieldGoalSubtype();
                fg.IsFastBreak = @event.IsFastBreak;
            }));
        }

        /// <summary>
        /// An inserted field goal carries everything a registered one gets through several events,
        /// including second-chance and points-from-turnover flags, all in one step.
        /// </summary>
        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var fieldGoal = new FieldGoal(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.Succeeded, @event.Location.Points.ToFieldGoalType())
                {
                    InThePaint = IsInPaint(@event.Location.Area),
                    GoalSubtype = @event.ShotType.ToFieldGoalSubtype(),
                    IsFastBreak = @event.IsFastBreak,
                    SecondChancePoints = @event.SecondChancePoints,
                    PointsFromTurnover = @event.PointsFromTurnover
                };
                // Position names an existing action; RelativeOrderDto.Before places the new one
                // before it, any other order value places it after.
                pbp.InsertGameAction(fieldGoal, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                // AssignPlayer addresses the action by id, so it runs after the action is in the
                // list.
                pbp.AssignPlayer(fieldGoal.Id, @event.PlayerId);
                // GameActionId is the same id the new field goal was built with.
                pbp.RecalculateScores(@event.GameActionId);
            });
        }

        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The flag is set inside the edit callback and read afterwards, so it reflects the
                // old values compared with the new ones before they are overwritten.
                bool scoreRecalculationNeeded = false;
                pbp.EditGameAction<FieldGoal>(@event.GameActionId, fg =>
                {
                    // Success, point value or team change what the shot adds to which score; a
                    // change of time, player, subtype, paint flag or fast break alone triggers no
                    // recalculation.
                    scoreRecalculationNeeded = fg.Succeeded != @event.Succeeded || fg.GoalType != @event.Location.Points.ToFieldGoalType() || fg.TeamId != @event.TeamId;
                    fg.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    fg.TeamId = @event.TeamId;
                    // The player is looked up on the new team, so a team change and a player
                    // change are applied together.
                    fg.Player = pbp.GetPlayer(@event.TeamId, @event.PlayerId);
                    fg.Succeeded = @event.Succeeded;
                    fg.GoalType = @event.Location.Points.ToFieldGoalType();
                    fg.GoalSubtype = @event.ShotType.ToFieldGoalSubtype();
                    fg.InThePaint = IsInPaint(@event.Location.Area);
                    fg.IsFastBreak = @event.IsFastBreak;
                });
                if (scoreRecalculationNeeded)
                {
                    pbp.RecalculateScores(@event.GameActionId);
                }
            });
        }

        /// <summary>
        /// Only the two "plus" areas count as the paint; every other court area gives false.
        /// </summary>
        private static bool IsInPaint(CourtAreaDto area)
        {
            return area == CourtAreaDto.KeyPlus || area == CourtAreaDto.TrianglePlus;
        }

        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The parent may be any Shot, and the assisting player is resolved on the shooting
                // team.
                var parent = pbp.GetGameAction<Shot>(@event.ShotId);
                var player = pbp.GetPlayer(parent.TeamId, @event.PlayerId);
                // The new assist and the parent id both go to AddChildGameAction, so the assist
                // sits under its shot in the output.
                pbp.AddChildGameAction(new Assist(@event.GameActionId, parent, player), parent.Id);
            });
        }

        private void ApplyEvent(AssistEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
            });
        }

        /// <summary>
        /// A block marks its field goal as blocked and adds the blocker, taken from the opposing
        /// team, at the front of the shot's children.
        /// </summary>
        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var parent = pbp.GetGameAction<FieldGoal>(@event.FieldGoalId);
                parent.IsBlocked = true;

                pbp.AddChildGameActionToFront(new Block(@event.GameActionId, parent, pbp.GetPlayer(parent.TeamId.Opponent(), @event.PlayerId)), parent.Id);
            });
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // Edits replace only the player; the block stays under the same shot and the shot
                // stays marked as blocked.
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
            });
        }

        /// <summary>
        /// A rebound becomes a child of its shot but keeps its own time and team, so an offensive
        /// or defensive rebound is told apart by TeamId, not by the parent.
        /// </summary>
        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var parent = pbp.GetGameAction<Shot>(@event.ShotId);
                var rebound = new Rebound(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, parent, @event.IsDeadBall);

                pbp.AddChildGameAction(rebound, @event.ShotId);

                // A null PlayerId leaves the rebound without a player, which covers team rebounds.
                if (@event.PlayerId != null)
                {
                    pbp.AssignPlayer(@event.GameActionId, @event.PlayerId.Value);
                }
            });
        }

        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp => pbp.EditGameAction<Rebound>(@event.GameActionId, r =>
            {
                r.TeamId = @event.TeamId;
                // A null player id clears any player already set; otherwise the player is resolved
                // on the rebound's new team.
                r.Player = @event.PlayerId == null ? null : pbp.GetPlayer(r.TeamId, @event.PlayerId.Value);
                r.Time = new GameTime(@event.GameTime, pbp.GameRules);
                r.IsDeadBall = @event.IsDeadBall;
            }));
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The linked foul is optional; when FoulId is null the free throw carries no foul.
                Foul foul = null;
                if (@event.FoulId != null)
                {
                    foul = pbp.GetGameAction<Foul>(@event.FoulId.Value);
                }

                // Sequence number and length place this attempt within its set of free throws.
                var freeThrow = new FreeThrow(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.Succeeded, @event.ShotSequenceNo, @event.SequenceLength, @event.IsFastBreak, foul);
                pbp.AddGameAction(freeThrow);
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
                // Each registered free throw triggers a score recalculation, made or missed.
                pbp.RecalculateScores(freeThrow.Id);
            });
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                Foul foul = null;
                if (@event.FoulId != null)
                {
                    foul = pbp.GetGameAction<Foul>(@event.FoulId.Value);
                }

                // Same construction as registration plus the two scoring-context flags carried
                // only by the insert event.
                var freeThrow = new FreeThrow(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.Succeeded, @event.ShotSequenceNo, @event.SequenceLength, @event.IsFastBreak, foul)
                {
                    PointsFromTurnover = @event.PointsFromTurnover,
                    SecondChancePoints = @event.SecondChancePoints
                };
                // Placed relative to an existing action instead of appended, then given its player
                // and fed to score recalculation like a registered one.
                pbp.InsertGameAction(freeThrow, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
                pbp.RecalculateScores(@event.GameActionId);
            });
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                bool scoreRecalculationNeeded = false;

                // The foul is resolved before the edit so the callback can store it; a null FoulId
                // unlinks any previous foul.
                Foul foul = null;
                if (@event.FoulId != null)
                {
                    foul = pbp.GetGameAction<Foul>(@event.FoulId.Value);
                }

                pbp.EditGameAction<FreeThrow>(@event.GameActionId, ft =>
                {
                    // Only a change of result or team alters the scores; for example, moving a
                    // made free throw to another time leaves the flag false.
                    scoreRecalculationNeeded = ft.Succeeded != @event.Succeeded || ft.TeamId != @event.TeamId;

                    ft.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    ft.TeamId = @event.TeamId;
                    ft.Player = pbp.GetPlayer(@event.TeamId, @event.PlayerId);
                    ft.Succeeded = @event.Succeeded;
                    // The sequence length is copied from the event, while the attempt's own
                    // sequence number is left as registered.
                    ft.SequenceLength = @event.SequenceLength;
                    ft.FastBreak = @event.IsFastBreak;
                    ft.Foul = foul;
                });

                if (scoreRecalculationNeeded)
                {
                    pbp.RecalculateScores(@event.GameActionId);
                }
            });
        }

        /// <summary>
        /// Only the result changes here; scores are recalculated every time, even when the new
        /// result equals the old one.
        /// </summary>
        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            UpdatePlayByPlay(@event, (pbp) =>
            {
                pbp.EditGameAction<FreeThrow>(@event.GameActionId, (ft) =>
                {
                    ft.Succeeded = @event.Succeeded;
                });

                pbp.RecalculateScores(@event.GameActionId);
            });
        }

        /// <summary>
        /// The automatic rebound copies the free throw's time and team, is never a dead ball, and
        /// has no player.
        /// </summary>
        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, (pbp) =>
            {
                var freeThrow = pbp.GetGameAction<FreeThrow>(@event.FreeThrowId);
                pbp.AddChildGameAction(new Rebound(@event.GameActionId, freeThrow.Time, freeThrow.TeamId, freeThrow, false), @event.FreeThrowId);
            });
        }

        /// <summary>
        /// A foul starts with team, time and type; its player, fouled player and free throws arrive
        /// as later events.
        /// </summary>
        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = new Foul(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.FoulType.ToFoulType());
                pbp.AddGameAction(foul);
            });
        }

        /// <summary>
        /// The second foul of a double foul is built from the first: same time and type, the
        /// opposing team, and the player from PersonId. It is appended as its own action, not as a
        /// child of the first.
        /// </summary>
        private void ApplyEvent(FoulDoubleRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var firstFoul = pbp.GetGameAction<Foul>(@event.FirstFoulId);
                var secondTeam = firstFoul.TeamId.Opponent();

                var foul = new Foul(@event.GameActionId, firstFoul.Time, secondTeam, firstFoul.Type);
                pbp.AddGameAction(foul);
                pbp.AssignPlayer(@event.GameActionId, @event.PersonId);
            });
        }

        private void ApplyEvent(FoulAllocatedEventDto @event)
        {
            // Allocation sets the fouling player on an existing foul by id.
            UpdatePlayByPlay(@event, (pbp) => { pbp.AssignPlayer(@event.GameActionId, @event.PlayerId); });
        }

        private void ApplyEvent(FoulTypeAssignedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp => pbp.EditGameAction<Foul>(@event.GameActionId, foul => { foul.Type = @event.FoulType.ToFoulType(); }));
        }

        /// <summary>
        /// The inserted foul gets its player right after insertion, since the player is resolved by
        /// the action id.
        /// </summary>
        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = new Foul(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.FoulType.ToFoulType());

                pbp.InsertGameAction(foul, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                pbp.AssignPlayer(foul.Id, @event.PlayerId);
            });
        }

        /// <summary>
        /// Editing a foul also updates the offensive-foul turnover hung under it, so the two keep
        /// the same player, time and team.
        /// </summary>
        private void ApplyEvent(FoulEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Foul>(@event.GameActionId, foul =>
                {
                    foul.TeamId = @event.TeamId;
                    // A null player id clears the foul's player instead of keeping the old one.
                    foul.Player = @event.PlayerId == null ? null : pbp.GetPlayer(@event.TeamId, @event.PlayerId.Value);
                    foul.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    foul.Type = @event.FoulType.ToFoulType();
                });

                // Only a Turnover child whose Foul is this foul is picked, which matches what
                // OffensiveFoulTurnoverRegistered creates; a foul without one leaves turnover
                // null.
                var turnover = pbp.GetGameAction<Foul>(@event.GameActionId).GetChildren().OfType<Turnover>().FirstOrDefault(t => t.Foul != null && t.Foul.Id == @event.GameActionId);

                if (turnover != null)
                {
                    // The turnover's type stays Offensive; only player, time and team follow the
                    // foul.
                    pbp.EditGameAction<Turnover>(turnover.Id, t =>
                    {
                        t.Player = @event.PlayerId == null ? null : pbp.GetPlayer(@event.TeamId, @event.PlayerId.Value);
                        t.Time = new GameTime(@event.GameTime, pbp.GameRules);
                        t.TeamId = @event.TeamId;
                    });
                }
            });
        }

        /// <summary>
        /// The variable named player holds the foul. The fouled player is taken from the team
        /// opposing the foul's team and placed at the front of the foul's children.
        /// </summary>
        private void ApplyEvent(FoulOnRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var player = pbp.GetGameAction<Foul>(@event.FoulId);
                var foulOn = new FoulOn(@event.GameActionId, player, pbp.GetPlayer(player.TeamId.Opponent(), @event.PlayerId));
                pbp.AddChildGameActionToFront(foulOn, player.Id);
            });
        }

        private void ApplyEvent(FoulOnEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The fouled player is reassigned by the FoulOn action's id; its parent foul stays
                // the same.
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
            });
        }

        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // A registered turnover has only time and team; its player and type come through
                // the allocated and type-assigned events.
                var turnover = new Turnover(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId);
                pbp.AddGameAction(turnover);
            });
        }

        private void ApplyEvent(TurnoverAllocatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp => { pbp.AssignPlayer(@event.GameActionId, @event.PlayerId); });
        }

        private void ApplyEvent(TurnoverTypeAssignedEventDto @event)
        {
            // Only the type changes; player, time and team are left as they were.
            UpdatePlayByPlay(@event, pbp => pbp.EditGameAction<Turnover>(@event.GameActionId, turnover => { turnover.Type = @event.TurnoverType.ToTurnoverType(); }));
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var turnover = new Turnover(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId) {Type = @event.TurnoverType.ToTurnoverType()};

                pbp.InsertGameAction(turnover, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                // The player is optional for an inserted turnover; with no value the turnover
                // stays without a player.
                if (@event.PlayerId.HasValue)
                {
                    pbp.AssignPlayer(turnover.Id, @event.PlayerId);
                }
            });
        }

        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Turnover>(@event.GameActionId, turnover =>
                {
                    turnover.TeamId = @event.TeamId;
                    // A null player id clears the player; otherwise it is resolved on the new
                    // team.
                    turnover.Player = @event.PlayerId == null ? null : pbp.GetPlayer(@event.TeamId, @event.PlayerId.Value);
                    turnover.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    turnover.Type = @event.TurnoverType.ToTurnoverType();
                });
            });
        }

        /// <summary>
        /// The stealing player is resolved on the team opposing the turnover's team and added as a
        /// child of that turnover.
        /// </summary>
        private void ApplyEvent(StealRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var parent = pbp.GetGameAction<Turnover>(@event.TurnoverId);
                var player = pbp.GetPlayer(parent.TeamId.Opponent(), @event.PlayerId);
                pbp.AddChildGameAction(new Steal(@event.GameActionId, parent, player), parent.Id);
            });
        }

        /// <summary>
        /// Creates the turnover that an offensive foul causes, as a child of that foul, with the
        /// foul's time, team and player and the type fixed to Offensive.
        /// </summary>
        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = pbp.GetGameAction<Foul>(@event.FoulId);
                // The foul's player is looked up again by id on the foul's team, and a foul
                // without a player gives a turnover without one.
                var player = foul.Player == null ? null : pbp.GetPlayer(foul.TeamId, foul.Player.Id);
                var turnover = new Turnover(@event.GameActionId, foul.Time, foul.TeamId, foul)
                {
                    Type = TurnoverType.Offensive,
                    Player = player,
                };
                pbp.AddChildGameAction(turnover, foul.Id);
            });
        }

        private void ApplyEvent(StealEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
            });
        }

        /// <summary>
        /// The single-team group event shares its logic with the two-team event through the helper
        /// below.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            ApplySubstitutionsRegistered(@event.FixtureId, @event.SubstitutionGroupId, @event.TeamId, @event.GameTime, @event.PlayerSubstitutions);
        }

        /// <summary>
        /// Every player entry becomes its own Substitution action with the shared time and group
        /// id; Out entries set IsOut, any other type marks the player coming in. An empty array
        /// still takes the lock but adds nothing.
        /// </summary>
        private void ApplySubstitutionsRegistered(string fixtureId, Guid substitutionGroupId, TeamIdDto teamId, GameActionTimeInfoDto gameActionTimeInfo, PlayerSubstitutionDto[] playerSubstitutions)
        {
            UpdatePlayByPlay(fixtureId, pbp =>
            {
                var time = new GameTime(gameActionTimeInfo, pbp.GameRules);

                foreach (var substitution in playerSubstitutions)
                {
                    var player = pbp.GetPlayer(teamId, substitution.PlayerId);
                    var substitutionEntry = new Substitution(substitution.SubstitutionId, time, teamId, substitution.Type == SubstitutionTypeDto.Out, player, substitutionGroupId);
                    pbp.AddGameAction(substitutionEntry);
                }
            });
        }

        private void ApplyEvent(SubstitutionsRegisteredEventDto @event)
        {
            // Each call takes the fixture lock separately, so Team1's entries are appended before
            // Team2's, both under the same group id.
            ApplySubstitutionsRegistered(@event.FixtureId, @event.SubstitutionGroupId, TeamIdDto.Team1, @event.GameTime, @event.Team1PlayerSubstitutions);
            ApplySubstitutionsRegistered(@event.FixtureId, @event.SubstitutionGroupId, TeamIdDto.Team2, @event.GameTime, @event.Team2PlayerSubstitutions);
        }

        /// <summary>
        /// Like the registered helper, but every entry is inserted relative to the same position
        /// instead of appended.
        /// </summary>
        private void ApplySubstitutionsInserted(string fixtureId, Guid substitutionGroupId, TeamIdDto teamId, GameActionTimeInfoDto gameActionTimeInfo, PlayerSubstitutionDto[] playerSubstitutions, GameActionRelativePositionDto position)
        {
            UpdatePlayByPlay(fixtureId, pbp =>
            {
                var time = new GameTime(gameActionTimeInfo, pbp.GameRules);

                foreach (var substitution in playerSubstitutions)
                {
                    var player = pbp.GetPlayer(teamId, substitution.PlayerId);
                    var substitutionEntry = new Substitution(substitution.SubstitutionId, time, teamId, substitution.Type == SubstitutionTypeDto.Out, player, substitutionGroupId);
                    // All entries share one reference action and one before/after choice from the
                    // event.
                    pbp.InsertGameAction(substitutionEntry, position.GameActionId, position.Order == RelativeOrderDto.Before);
                }
            });
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            ApplySubstitutionsInserted(@event.FixtureId, @event.SubstitutionGroupId, @event.TeamId, @event.GameTime, @event.PlayerSubstitutions, @event.Position);
        }

        private void ApplyEvent(SubstitutionsInsertedEventDto @event)
        {
            // Team1's entries are inserted first, then Team2's, each under its own lock
            // acquisition.
            ApplySubstitutionsInserted(@event.FixtureId, @event.SubstitutionGroupId, TeamIdDto.Team1, @event.GameTime, @event.Team1PlayerSubstitutions, @event.Position);
            ApplySubstitutionsInserted(@event.FixtureId, @event.SubstitutionGroupId, TeamIdDto.Team2, @event.GameTime, @event.Team2PlayerSubstitutions, @event.Position);
        }

        /// <summary>
        /// Applies additions, then modifications, then deletions for one team of a substitution
        /// group; all of them get the event's time.
        /// </summary>
        private void ApplySubstitutionsEdited(string fixtureId, TeamIdDto teamId, GameActionTimeInfoDto gameActionTimeInfo, Guid substitutionGroupId, PlayerSubstitutionDto[] addedSubstitutions, PlayerSubstitutionDto[] modifiedSubstitutions, int[] deletedSubstitutionIds)
        {
            UpdatePlayByPlay(fixtureId, pbp =>
            {
                var gameTime = new GameTime(gameActionTimeInfo, pbp.GameRules);

                // The group is found through any action carrying its GroupId; new entries are
                // inserted before that action and reuse its GroupId.
                var existingSubstitution = pbp.FindGameAction<Substitution>(s => s.GroupId == substitutionGroupId);
                foreach (var sub in addedSubstitutions)
                {
                    var player = pbp.GetPlayer(teamId, sub.PlayerId);
                    var substitution = new Substitution(sub.SubstitutionId, gameTime, teamId, sub.Type == SubstitutionTypeDto.Out, player, existingSubstitution.GroupId);
                    pbp.InsertGameAction(substitution, existingSubstitution.Id, true);
                }

                foreach (var sub in modifiedSubstitutions)
                {
                    pbp.EditGameAction<Substitution>(sub.SubstitutionId, s =>
                    {
                        s.Time = gameTime;
                        // A modified entry takes the new time, player and in/out direction,
                        // resolved on the given team.
                        s.Player = pbp.GetPlayer(teamId, sub.PlayerId);
                        s.IsOut = sub.Type == SubstitutionTypeDto.Out;
                    });
                }

                // Deletions run last, so an id both modified and deleted in one event ends up
                // removed.
                foreach (var id in deletedSubstitutionIds)
                {
                    pbp.RemoveGameAction(id);
                }
            });
        }

        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            ApplySubstitutionsEdited(@event.FixtureId, @event.TeamId, @event.GameTime, @event.SubstitutionGroupId, @event.AddedSubstitutions, @event.ModifiedSubstitutions, @event.DeletedSubstitutionIds);
        }

        /// <summary>
        /// Modified lists are passed empty, so for the two-team event only additions and deletions
        /// are applied.
        /// </summary>
        private void ApplyEvent(SubstitutionsEditedEventDto @event)
        {
            // The team with added entries is processed first: Team1 leads when it has any,
            // otherwise Team2 goes first.
            if (@event.Team1AddedSubstitutions.Any())
            {
                ApplySubstitutionsEdited(@event.FixtureId, TeamIdDto.Team1, @event.GameTime, @event.SubstitutionGroupId, @event.Team1AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team1DeletedSubstitutionIds);
                ApplySubstitutionsEdited(@event.FixtureId, TeamIdDto.Team2, @event.GameTime, @event.SubstitutionGroupId, @event.Team2AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team2DeletedSubstitutionIds);
            }
            else
            {
                ApplySubstitutionsEdited(@event.FixtureId, TeamIdDto.Team2, @event.GameTime, @event.SubstitutionGroupId, @event.Team2AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team2DeletedSubstitutionIds);
                ApplySubstitutionsEdited(@event.FixtureId, TeamIdDto.Team1, @event.GameTime, @event.SubstitutionGroupId, @event.Team1AddedSubstitutions, new PlayerSubstitutionDto[0], @event.Team1DeletedSubstitutionIds);
            }
        }

        /// <summary>
        /// The chosen jumpers are stored on the fixture value, not on an action, and
        /// JumpBallRecovered reads them later.
        /// </summary>
        private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.JumpBallTeam1Player = pbp.GetPlayer(TeamIdDto.Team1, @event.Team1PlayerId);
                pbp.JumpBallTeam2Player = pbp.GetPlayer(TeamIdDto.Team2, @event.Team2PlayerId);
            });
        }

        private void ApplyEvent(JumpBallRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, (pbp) =>
            {
                // A registered jump ball has only an id and time; its results arrive with
                // JumpBallRecovered.
                pbp.AddGameAction(new QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.JumpBall(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules)));
            });
        }

        private void ApplyEvent(JumpBallRecoveredEventDto @event)
        {
            UpdatePlayByPlay(@event, (pbp) =>
            {
                var jumpBall = pbp.GetGameAction<QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.JumpBall>(@event.GameActionId);

                var gameTime = new GameTime(@event.GameTime, pbp.GameRules);

                // The jumper on the winning side takes the won result and the other jumper the
                // lost one. For example, with Team2 winning, wonPlayer is the Team2 jumper and
                // lostPlayer the Team1 jumper.
                var wonPlayer = @event.WinnerTeamId == TeamIdDto.Team1 ? pbp.JumpBallTeam1Player : pbp.JumpBallTeam2Player;
                var lostPlayer = @event.WinnerTeamId == TeamIdDto.Team2 ? pbp.JumpBallTeam1Player : pbp.JumpBallTeam2Player;

                // Two results are added under the jump ball, each with its own id from the event:
                // the winner's team with IsWon true and the opposing team with IsWon false.
                pbp.AddChildGameAction(new JumpBallResult(@event.JumpBallWonId, gameTime, @event.WinnerTeamId, true, wonPlayer, jumpBall), jumpBall.Id);
                pbp.AddChildGameAction(new JumpBallResult(@event.JumpBallLostId, gameTime, @event.WinnerTeamId.Opponent(), false, lostPlayer, jumpBall), jumpBall.Id);
            });
        }

        private void ApplyEvent(JumpBallEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // Both results are required: First throws when the jump ball has no won or no lost
                // child, so a recovery must be applied before an edit.
                var results = pbp.GetGameAction<QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions.JumpBall>(@event.GameActionId).GetChildren().OfType<JumpBallResult>().ToArray();

                var won = results.First(r => r.IsWon);
                var lost = results.First(r => !r.IsWon);

                won.TeamId = @event.WinnerTeamId;
                // The player id is chosen by the result's new team. For example, if WinnerTeamId
                // becomes Team1, the won result gets Team1PlayerId and the lost result gets
                // Team2PlayerId.
                won.Player = pbp.GetPlayer(won.TeamId,
                    won.TeamId == TeamIdDto.Team1 ? @event.Team1PlayerId : @event.Team2PlayerId);

                lost.TeamId = @event.WinnerTeamId.Opponent();
                lost.Player = pbp.GetPlayer(lost.TeamId,
                    lost.TeamId == TeamIdDto.Team1 ? @event.Team1PlayerId : @event.Team2PlayerId);
            });
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // A jump ball situation has no team; it records only time and reason.
                pbp.AddGameAction(new JumpballSituation(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.Reason.ToJumpballSituationType()));
            });
        }

        private void ApplyEvent(JumpBallSituationEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<JumpballSituation>(@event.GameActionId, (jb) =>
                {
                    jb.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    jb.Type = @event.Reason.ToJumpballSituationType();
                });
            });
        }

        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var timeout = new Timeout(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.TimeoutType.ToTimeoutType());
                pbp.AddGameAction(timeout);
            });
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var timeout = new Timeout(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId, @event.TimeoutType.ToTimeoutType());
                // Same timeout as registration, placed relative to an existing action.
                pbp.InsertGameAction(timeout, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
            });
        }

        private void ApplyEvent(TimeoutEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Timeout>(@event.GameActionId, timeout =>
                {
                    timeout.TeamId = @event.TeamId;
                    timeout.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    timeout.Type = @event.TimeoutType.ToTimeoutType();
                });
            });
        }

        private void ApplyEvent(GameActionsMovedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The listed actions are moved to follow the target id; the order among them is
                // left to MoveGameActions.
                pbp.MoveGameActions(@event.GameEventIds, @event.TargetEventIdToInsertAfter);
            });
        }

        private void ApplyEvent(PeriodStartedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // The period is built from number and overtime flag only.
                pbp.StartPeriod(new Aggregators.Common.Period(@event.Period.Number, @event.Period.IsOvertime));
            });
        }

        private void ApplyEvent(PeriodFinishedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // No period is passed; the fixture value decides which period is finished.
                pbp.FinishPeriod();
            });
        }

        private void ApplyEvent(MatchFinishedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.FinishMatch();
            });
        }

        private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = pbp.GetGameAction<Foul>(@event.GameActionId);
                // The event's missed-attempt threshold is stored on the foul without creating any
                // free throw actions.
                foul.FreeThrowsThreshold = @event.MissedAttemptThreshold;
            });
        }

        /// <summary>
        /// Every handler goes through this method or its string overload, so each change is made
        /// while holding the same lock that GetPlayByPlay uses.
        /// </summary>
        private void UpdatePlayByPlay(Event @event, Action<PlayByPlayValue> updater)
        {
            var pbp = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (pbp)
            {
                updater(pbp);
            }
        }

        /// <summary>
        /// Overload for helpers that get the fixture id as a plain string, used where one event is
        /// applied in several calls.
        /// </summary>
        private void UpdatePlayByPlay(string fixtureId, Action<PlayByPlayValue> updater)
        {
            var pbp = GetOrCreateAggregatedValue(fixtureId);
            lock (pbp)
            {
                updater(pbp);
            }
        }

        /// <summary>
        /// Rebootstrapping needs no extra step for this read model.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, PlayByPlayValue aggregatedValue)
        {
            // Nothing to do
        }
    }
}
