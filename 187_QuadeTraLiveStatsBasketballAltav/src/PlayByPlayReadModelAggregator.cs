/*
 * Builds and serves a per-fixture basketball play-by-play from a stream of game events. The
 * constructor registers one ApplyEvent overload per event type with the dispatcher, and each
 * overload turns its event into game actions, child actions, edits or removals on that fixture's
 * PlayByPlayValue. Almost every handler goes through UpdatePlayByPlay, which locks the fixture's
 * value so that writers and the GetPlayByPlay reader run one at a time for the same fixture.
 * GetPlayByPlay walks the stored actions in order, splits them into periods and attaches each
 * period's starting players, which come from the players-on-court aggregator. Many handlers look
 * up earlier actions by id, so the event stream is expected to create a parent action before its
 * children or edits arrive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay
{
    /// <summary>
    /// Keeps one PlayByPlayValue per fixture id, obtained through GetOrCreateAggregatedValue, and
    /// uses that value both as the data and as the lock object.
    /// </summary>
    public class PlayByPlayReadModelAggregator : AltavelReadModelAggregator<PlayByPlayValue>
    {
        /// <summary>
        /// Used only by GetPlayByPlay, to fetch the starting players of each period it emits.
        /// </summary>
        private readonly PlayersOnCourtReadModelAggregator playersOnCourtAggregator;

        /// <summary>
        /// Registration must happen here so that events for any fixture reach the matching
        /// ApplyEvent overload as soon as the subscriber starts delivering.
        /// </summary>
        public PlayByPlayReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber,
            PlayersOnCourtReadModelAggregator playersOnCourtAggregator) : base(eventStreamSubscriber)
        {
            this.playersOnCourtAggregator = playersOnCourtAggregator;

            // Each Register call binds the overload whose parameter type matches the generic
            // argument, so adding an event type needs both a new overload and a new line here.
            Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
            Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);

            // field goals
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

            // free throws
            Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, ApplyEvent);

            // fouls
            Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);

            // turnovers
            Dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverAllocatedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverTypeAssignedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<StealEditedEventDto>(this, ApplyEvent);

            // substitutions
            Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);

            // jumpballs
            Dispatcher.Register<PlayersForJumpBallSelectedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRecoveredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallEditedEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);

            // timeouts
            Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);

            // game actions move event
            Dispatcher.Register<GameActionsMovedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Builds a read-only snapshot under the fixture lock, optionally limited to scoring
        /// actions and a match-time window, grouped by period in the order the actions are stored.
        /// </summary>
        public Model.PlayByPlay GetPlayByPlay(string fixtureId, bool scoringActionsOnly = false, MatchTimeRange timeRange = null)
        {
            var pbp = GetOrCreateAggregatedValue(fixtureId);
            lock (pbp)
            {
                // A missing range or a missing bound falls back to the whole game: From becomes
                // zero and To becomes TimeSpan.MaxValue, so passing null returns every action that
                // passes the scoring filter.
                var from = timeRange?.From?.CalculateMatchTime(pbp.GameRules) ?? TimeSpan.Zero;
                var to = timeRange?.To?.CalculateMatchTime(pbp.GameRules) ?? TimeSpan.MaxValue;

                var periodsPlaysByViews = new List<PeriodPlayByPlay>();
                // Starts as null so that the first action always opens a new period entry before
                // Last() is called below.
                var currentPeriod = (Period) null;
                var statsSummaryAggregator = new StatsSummaryAggregator();
                foreach (var ga in pbp.Filter(scoringActionsOnly, from, to))
                {
                    statsSummaryAggregator.Process(ga);
                    // A new PeriodPlayByPlay starts whenever the period differs from the previous
                    // action's period. For example, actions in periods 1, 1, 2, 2 give two
                    // entries, while 1, 2, 1 gives three, because only neighbouring actions are
                    // compared.
                    if (currentPeriod != ga.Time.PeriodTime.Period)
                    {
                        currentPeriod = ga.Time.PeriodTime.Period;
                        // The starters map is indexed directly by both team ids, so the
                        // players-on-court aggregator must return an entry for Team1 and Team2 in
                        // every period that has actions.
                        var startersByTeamId =
                            playersOnCourtAggregator.GetPeriodStarters(fixtureId, currentPeriod);
                        // Starter ids are turned into Player objects from this play-by-play's own
                        // rosters, so the period header shows the same player instances the
                        // actions refer to.
                        var starters = new[] {
                                startersByTeamId[TeamIdDto.Team1].Select(pid => pbp.GetPlayer(TeamIdDto.Team1, pid)).ToArray(),
                                startersByTeamId[TeamIdDto.Team2].Select(pid => pbp.GetPlayer(TeamIdDto.Team2, pid)).ToArray()};
                        var periodPlays = new PeriodPlayByPlay(currentPeriod, starters[0], starters[1]);
                        periodsPlaysByViews.Add(periodPlays);
                    }

                    // Every action goes into the most recently opened period, which is the one
                    // just created or the one matching the action's period.
                    periodsPlaysByViews.Last().AddGameAction(ga);
                }

                return new Model.PlayByPlay(periodsPlaysByViews);
            }
        }

        /// <summary>
        /// Empties the fixture's play-by-play so that later events rebuild it from scratch.
        /// </summary>
        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            // Clear runs under the same per-fixture lock as the handlers that go through
            // UpdatePlayByPlay.
            var pbp = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (pbp)
            {
                pbp.Clear();
            }
        }

        /// <summary>
        /// Stores the license options straight on the fixture's value without going through
        /// UpdatePlayByPlay.
        /// </summary>
        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId).LicenseOptions = @event.Options;
        }

        /// <summary>
        /// Game times built by later handlers are constructed with pbp.GameRules, so the rules set
        /// here shape how every following event's time is read.
        /// </summary>
        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.GameRules = @event.GameRules;
            });
        }

        /// <summary>
        /// Rosters set here are what GetPlayer resolves against in the other handlers, so team
        /// players need to be known before actions that name a player.
        /// </summary>
        private void ApplyEvent(TeamPlayersUpdatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.SetupTeamPlayers(@event.TeamId, @event.Players);
            });
        }

        /// <summary>
        /// Removes a single action by id. Substitution deletions in SubstitutionGroupEditedEventDto
        /// go through the same call.
        /// </summary>
        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.RemoveGameAction(@event.GameActionId);
            });
        }

        /// <summary>
        /// Updates the paint flag and shot value of an existing field goal from a new court
        /// location.
        /// </summary>
        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                // we can receive this event after shot was removed
                var fieldGoal = pbp.FindGameAction<FieldGoal>(a => a.Id == @event.GameActionId);
                if (fieldGoal != null)
                {
                    // The paint flag is always refreshed, but scores are touched only when the
                    // shot value changes on a made shot. For example, a made two moved beyond the
                    // arc becomes a three and the score is recalculated, while a missed shot that
                    // changes value leaves the score alone because it adds no points.
                    fieldGoal.InThePaint = IsInPaint(@event.Location.Area);
                    var goalType = @event.Location.Points.ToFieldGoalType();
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

        /// <summary>
        /// Appends a new field goal at the end of the stream; the shooter arrives separately
        /// through FieldGoalAllocatedToPlayerEventDto.
        /// </summary>
        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var fg = new FieldGoal(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId,
                    @event.Succeeded, @event.Location.Points.ToFieldGoalType())
                {
                    InThePaint = IsInPaint(@event.Location.Area)
                };
                pbp.AddGameAction(fg);
                // The recalculation is keyed by the new action's id, so it runs after the action
                // has been added and can be found.
                pbp.RecalculateScores(fg.Id);
            });
        }

        /// <summary>
        /// Attaches the shooter to an already registered field goal by id.
        /// </summary>
        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
            });
        }

        /// <summary>
        /// Sets the shot subtype and fast-break flag without touching the score, since neither
        /// changes the points a shot is worth.
        /// </summary>
        private void ApplyEvent(FieldGoalShotTypeAssignedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<FieldGoal>(@event.GameActionId, fg =>
                {
                    fg.GoalSubtype = @event.ShotType.ToFieldGoalSubtype();
                    fg.IsFastBreak = @event.IsFastBreak;
                });
            });
        }

        /// <summary>
        /// Unlike the registered variant, an inserted field goal carries all its details at once,
        /// including second-chance and points-off-turnover values, and is placed relative to
        /// another action instead of at the end.
        /// </summary>
        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var fg = new FieldGoal(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId,
                        @event.Succeeded, @event.Location.Points.ToFieldGoalType()) {
                    InThePaint = IsInPaint(@event.Location.Area),
                    GoalSubtype = @event.ShotType.ToFieldGoalSubtype(),
                    IsFastBreak = @event.IsFastBreak,
                    SecondChancePoints = @event.SecondChancePoints,
                    PointsFromTurnover = @event.PointsFromTurnover
                };

                // The position flag is true only for RelativeOrderDto.Before; any other order
                // value is passed as false.
                pbp.InsertGameAction(fg, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                // The player is assigned after insertion because AssignPlayer finds the action by
                // id in the stream.
                pbp.AssignPlayer(fg.Id, @event.PlayerId);
                pbp.RecalculateScores(@event.GameActionId);
            });
        }

        /// <summary>
        /// Replaces every editable field of a field goal and recalculates scores only when
        /// something that affects points changed.
        /// </summary>
        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var scoreRecalculationNeeded = false;

                pbp.EditGameAction<FieldGoal>(@event.GameActionId, fg =>
                {
                    // This check must run before the fields are overwritten below, because it
                    // compares the stored values with the event. A change of result, shot value or
                    // team triggers a recalculation; a change of time, subtype, paint or
                    // fast-break alone does not.
                    scoreRecalculationNeeded = fg.Succeeded != @event.Succeeded ||
                                               fg.GoalType != @event.Location.Points.ToFieldGoalType() ||
                                               fg.TeamId != @event.TeamId;

                    fg.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    fg.TeamId = @event.TeamId;
                    // The player is resolved against the event's team, so moving a shot to the
                    // other team also needs a player id from that team's roster.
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

        private static bool IsInPaint(CourtAreaDto area)
        {
            // Both the paint area and the area under the basket count as in the paint. Every other
            // area is outside it.
            return area == CourtAreaDto.InThePaint || area == CourtAreaDto.UnderBasket;
        }

        /// <summary>
        /// The assist inherits its team from the shot, so the assisting player is looked up on the
        /// shooter's roster and stored as a child of the shot.
        /// </summary>
        private void ApplyEvent(AssistRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var shot = pbp.GetGameAction<Shot>(@event.ShotId);
                var assistant = pbp.GetPlayer(shot.TeamId, @event.PlayerId);
                var assist = new Assist(@event.GameActionId, shot, assistant);
                pbp.AddChildGameAction(assist, shot.Id);
            });
        }

        /// <summary>
        /// Only the player can change on an assist; its link to the shot stays as registered.
        /// </summary>
        private void ApplyEvent(AssistEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId)
            );
        }

        /// <summary>
        /// Marks the field goal as blocked and records the blocker, who is looked up on the
        /// opposing team of the shooting side.
        /// </summary>
        private void ApplyEvent(BlockRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var fg = pbp.GetGameAction<FieldGoal>(@event.FieldGoalId);
                fg.IsBlocked = true;
                var blocker = pbp.GetPlayer(fg.TeamId.Opponent(), @event.PlayerId);
                var block = new Block(@event.GameActionId, fg, blocker);
                // Blocks go to the front of the shot's children, while assists and rebounds are
                // appended with AddChildGameAction.
                pbp.AddChildGameActionToFront(block, fg.Id);
            });
        }

        private void ApplyEvent(BlockEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId)
            );
        }

        /// <summary>
        /// Stores the rebound as a child of the shot. The team is always set, but a player is
        /// assigned only when the event carries one, which leaves team rebounds without a player.
        /// </summary>
        private void ApplyEvent(ReboundRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var shot = pbp.GetGameAction<Shot>(@event.ShotId);
                var rebound = new Rebound(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules),
                    @event.TeamId, shot);
                pbp.AddChildGameAction(rebound, @event.ShotId);

                if (@event.PlayerId.HasValue)
                {
                    pbp.AssignPlayer(@event.GameActionId, @event.PlayerId.Value);
                }
            });
        }

        /// <summary>
        /// The player is resolved after the team has been replaced, so it comes from the new team's
        /// roster; a missing player id clears any earlier player.
        /// </summary>
        private void ApplyEvent(ReboundEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Rebound>(@event.GameActionId, r =>
                {
                    r.TeamId = @event.TeamId;
                    r.Player = @event.PlayerId.HasValue ? pbp.GetPlayer(r.TeamId, @event.PlayerId.Value) : null;
                    r.Time = new GameTime(@event.GameTime, pbp.GameRules);
                });
            });
        }

        /// <summary>
        /// Unlike field goals, a registered free throw carries its shooter, so the player is
        /// assigned straight away before scores are recalculated from this action.
        /// </summary>
        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var fg = new FreeThrow(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules),
                    @event.TeamId, @event.Succeeded, @event.ShotSequenceNo, @event.SequenceLength, @event.IsFastBreak);
                pbp.AddGameAction(fg);
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
                pbp.RecalculateScores(fg.Id);
            });
        }

        /// <summary>
        /// The inserted free throw also carries points-off-turnover and second-chance values, and
        /// is placed before or after the referenced action.
        /// </summary>
        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var ft = new FreeThrow(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules),
                    @event.TeamId, @event.Succeeded, @event.ShotSequenceNo, @event.SequenceLength, @event.IsFastBreak)
                {
                    PointsFromTurnover = @event.PointsFromTurnover,
                    SecondChancePoints = @event.SecondChancePoints
                };
                pbp.InsertGameAction(ft, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
                pbp.RecalculateScores(@event.GameActionId);
            });
        }

        /// <summary>
        /// Free throws are worth a fixed amount, so only a change of result or team calls for a
        /// recalculation; sequence length, time, player and fast-break edits do not.
        /// </summary>
        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var scoreRecalculationNeeded = false;

                pbp.EditGameAction<FreeThrow>(@event.GameActionId, ft =>
                {
                    // Computed before the fields are overwritten, so it compares the old stored
                    // values with the event's values.
                    scoreRecalculationNeeded = ft.Succeeded != @event.Succeeded || ft.TeamId != @event.TeamId;

                    ft.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    ft.TeamId = @event.TeamId;
                    ft.Player = pbp.GetPlayer(@event.TeamId, @event.PlayerId);
                    ft.Succeeded = @event.Succeeded;
                    ft.SequenceLength = @event.SequenceLength;
                    ft.FastBreak = @event.IsFastBreak;
                });

                if (scoreRecalculationNeeded)
                {
                    pbp.RecalculateScores(@event.GameActionId);
                }
            });
        }

        /// <summary>
        /// Always recalculates, even when the new result equals the stored one.
        /// </summary>
        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<FreeThrow>(@event.GameActionId, ft => ft.Succeeded = @event.Succeeded);
                pbp.RecalculateScores(@event.GameActionId);
            });
        }

        /// <summary>
        /// An automatic rebound takes the free throw's time and team, has no player, and becomes a
        /// child of that free throw.
        /// </summary>
        private void ApplyEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var ft = pbp.GetGameAction<FreeThrow>(@event.FreeThrowId);
                var rebound = new Rebound(@event.GameActionId, ft.Time, ft.TeamId, ft);
                pbp.AddChildGameAction(rebound, @event.FreeThrowId);
            });
        }

        /// <summary>
        /// Appends a foul with its team and type; the fouling player comes later through
        /// FoulAllocatedEventDto.
        /// </summary>
        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = new Foul(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId,
                    @event.FoulType.ToFoulType());
                pbp.AddGameAction(foul);
            });
        }

        private void ApplyEvent(FoulAllocatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId)
            );
        }

        /// <summary>
        /// Changes only the foul type of an existing foul.
        /// </summary>
        private void ApplyEvent(FoulTypeAssignedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Foul>(@event.GameActionId, foul => foul.Type = @event.FoulType.ToFoulType());
            });
        }

        /// <summary>
        /// An inserted foul is placed relative to another action and gets its player straight away.
        /// </summary>
        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = new Foul(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId,
                    @event.FoulType.ToFoulType());

                pbp.InsertGameAction(foul, @event.Position.GameActionId, @event.Position.Order == RelativeOrderDto.Before);
                pbp.AssignPlayer(foul.Id, @event.PlayerId);
            });
        }

        /// <summary>
        /// Updates the foul and then keeps any linked offensive-foul turnover in step with it.
        /// </summary>
        private void ApplyEvent(FoulEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Foul>(@event.GameActionId, foul =>
                {
                    foul.TeamId = @event.TeamId;
                    foul.Player = @event.PlayerId.HasValue ? pbp.GetPlayer(@event.TeamId, @event.PlayerId.Value) : null;
                    foul.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    foul.Type = @event.FoulType.ToFoulType();
                });

                // The turnover created by OffensiveFoulTurnoverRegisteredEventDto is a child of
                // the foul and points back to it, so it is found among the foul's children by that
                // back reference.
                var offensiveTurnoverPlaceholder = pbp.GetGameAction<Foul>(@event.GameActionId)
                    .GetChildren()
                    .OfType<Turnover>()
                    .FirstOrDefault(t => t.Foul != null && t.Foul.Id == @event.GameActionId);
                if (offensiveTurnoverPlaceholder != null) {
                    // The turnover mirrors the foul's player, time and team, so an edited
                    // offensive foul does not leave its turnover showing the old values. The
                    // turnover's type is left unchanged.
                    pbp.EditGameAction<Turnover>(offensiveTurnoverPlaceholder.Id, t => {
                        t.Player = @event.PlayerId.HasValue ? pbp.GetPlayer(@event.TeamId, @event.PlayerId.Value) : null;
                        t.Time = new GameTime(@event.GameTime, pbp.GameRules);
                        t.TeamId = @event.TeamId;
                    });
                }
            });
        }

        /// <summary>
        /// The fouled player belongs to the team opposing the fouling side and is stored at the
        /// front of the foul's children.
        /// </summary>
        private void ApplyEvent(FoulOnRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = pbp.GetGameAction<Foul>(@event.FoulId);
                var foulOn = new FoulOn(@event.GameActionId, foul,
                    pbp.GetPlayer(foul.TeamId.Opponent(), @event.PlayerId));
                pbp.AddChildGameActionToFront(foulOn, foul.Id);
            });
        }

        /// <summary>
        /// Only the fouled player can change; the link to the foul stays as registered.
        /// </summary>
        private void ApplyEvent(FoulOnEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId);
            });
        }

        /// <summary>
        /// The null last argument means a stand-alone turnover not tied to any foul; its type and
        /// player are set by later events.
        /// </summary>
        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var turnover = new Turnover(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules),
                    @event.TeamId, null);
                pbp.AddGameAction(turnover);
            });
        }

        private void ApplyEvent(TurnoverAllocatedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId)
            );
        }

        /// <summary>
        /// Sets only the turnover type; team, time and player stay untouched.
        /// </summary>
        private void ApplyEvent(TurnoverTypeAssignedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Turnover>(@event.GameActionId, turnover =>
                {
                   turnover.Type = @event.TurnoverType.ToTurnoverType();
                });
            });
        }

        /// <summary>
        /// An inserted turnover gets its type at once, and a player only when the event names one.
        /// </summary>
        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var turnover = new Turnover(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules),
                    @event.TeamId, null);
                turnover.Type = @event.TurnoverType.ToTurnoverType();

                pbp.InsertGameAction(turnover, @event.Position.GameActionId,
                    @event.Position.Order == RelativeOrderDto.Before);
                if (@event.PlayerId.HasValue)
                {
                    pbp.AssignPlayer(turnover.Id, @event.PlayerId.Value);
                }
            });
        }

        /// <summary>
        /// A missing player id clears the turnover's player; otherwise the player is resolved on
        /// the event's team.
        /// </summary>
        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<Turnover>(@event.GameActionId, turnover =>
                {
                    turnover.TeamId = @event.TeamId;
                    turnover.Player = @event.PlayerId.HasValue ? pbp.GetPlayer(@event.TeamId, @event.PlayerId.Value) : null;
                    turnover.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    turnover.Type = @event.TurnoverType.ToTurnoverType();
                });
            });
        }

        /// <summary>
        /// The stealing player is looked up on the opposing team of the side that lost the ball and
        /// is stored as a child of the turnover.
        /// </summary>
        private void ApplyEvent(StealRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var turnover = pbp.GetGameAction<Turnover>(@event.TurnoverId);
                var stealer = pbp.GetPlayer(turnover.TeamId.Opponent(), @event.PlayerId);
                var steal = new Steal(@event.GameActionId, turnover, stealer);
                pbp.AddChildGameAction(steal, turnover.Id);
            });
        }

        /// <summary>
        /// Creates the turnover that goes with an offensive foul. It copies the foul's time and
        /// team, points back to the foul and is stored as one of its children, which is the link
        /// FoulEditedEventDto uses to keep the two in step.
        /// </summary>
        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var foul = pbp.GetGameAction<Foul>(@event.FoulId);
                // The foul may have no player yet; in that case the turnover also starts without
                // one. Otherwise the player is looked up again by id on the foul's team.
                var player = foul.Player == null ? (Player)null : pbp.GetPlayer(foul.TeamId, foul.Player.Id);
                var turnover = new Turnover(@event.GameActionId, foul.Time, foul.TeamId, foul)
                {
                    Type = TurnoverType.Offensive,
                    Player = player
                };
                pbp.AddChildGameAction(turnover, foul.Id);
            });
        }

        /// <summary>
        /// Only the stealing player can change.
        /// </summary>
        private void ApplyEvent(StealEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
                pbp.AssignPlayer(@event.GameActionId, @event.PlayerId)
            );
        }

        /// <summary>
        /// Adds one substitution action for each player entry in the group. Every entry shares the
        /// group's time, team and group id, and IsOut is true only for SubstitutionTypeDto.Out
        /// entries. An empty list adds nothing.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var gameTime = new GameTime(@event.GameTime, pbp.GameRules);
                foreach (var ps in @event.PlayerSubstitutions)
                {
                    var player = pbp.GetPlayer(@event.TeamId, ps.PlayerId);
                    var substitution = new Substitution(ps.SubstitutionId, gameTime, @event.TeamId,
                        ps.Type == SubstitutionTypeDto.Out, player, @event.SubstitutionGroupId);
                    pbp.AddGameAction(substitution);
                }
            });
        }

        /// <summary>
        /// Same as the registered group, but each substitution is inserted relative to the event's
        /// position instead of being appended.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var gameTime = new GameTime(@event.GameTime, pbp.GameRules);
                foreach (var ps in @event.PlayerSubstitutions)
                {
                    var player = pbp.GetPlayer(@event.TeamId, ps.PlayerId);
                    var substitution = new Substitution(ps.SubstitutionId, gameTime, @event.TeamId,
                        ps.Type == SubstitutionTypeDto.Out, player, @event.SubstitutionGroupId);

                    pbp.InsertGameAction(substitution, @event.Position.GameActionId,
                        @event.Position.Order == RelativeOrderDto.Before);
                }
            });
        }

        /// <summary>
        /// Applies a group edit in three steps: additions, then modifications, then deletions.
        /// </summary>
        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var gameTime = new GameTime(@event.GameTime, pbp.GameRules);
                // The first substitution found for this group and team serves as the anchor for
                // new entries and as the source of the group id they receive.
                var groupSubstitution = pbp.FindGameAction<Substitution>(s =>
                    s.GroupId == @event.SubstitutionGroupId && s.TeamId == @event.TeamId);

                foreach (var ps in @event.AddedSubstitutions)
                {
                    var player = pbp.GetPlayer(@event.TeamId, ps.PlayerId);
                    var substitution = new Substitution(ps.SubstitutionId, gameTime, @event.TeamId,
                        ps.Type == SubstitutionTypeDto.Out, player, groupSubstitution.GroupId);

                    // The true flag places each added substitution before the anchor.
                    pbp.InsertGameAction(substitution, groupSubstitution.Id, true);
                }

                foreach (var sub in @event.ModifiedSubstitutions)
                {
                    // Modified entries take the group's new time, since every entry in a group
                    // shares one time, along with the new player and in/out direction.
                    pbp.EditGameAction<Substitution>(sub.SubstitutionId, s =>
                    {
                        s.Time = gameTime;
                        s.Player = pbp.GetPlayer(@event.TeamId, sub.PlayerId);
                        s.IsOut = sub.Type == SubstitutionTypeDto.Out;
                    });
                }

                // Deletions run last, so a substitution added or modified in the same event could
                // still be removed here.
                foreach (var subId in @event.DeletedSubstitutionIds)
                {
                    pbp.RemoveGameAction(subId);
                }
            });
        }

        /// <summary>
        /// Stores the two jumpers on the fixture's value so that JumpBallRecoveredEventDto can name
        /// the winner and loser later.
        /// </summary>
        private void ApplyEvent(PlayersForJumpBallSelectedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.JumpBallTeam1Player = pbp.GetPlayer(TeamIdDto.Team1, @event.Team1PlayerId);
                pbp.JumpBallTeam2Player = pbp.GetPlayer(TeamIdDto.Team2, @event.Team2PlayerId);
            });
        }

        /// <summary>
        /// A jump ball is added with only an id and a time; its results arrive as children through
        /// JumpBallRecoveredEventDto.
        /// </summary>
        private void ApplyEvent(JumpBallRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.AddGameAction(new JumpBall(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules)));
            });
        }

        /// <summary>
        /// Adds two results under the jump ball, a won one and a lost one, each with its own
        /// event-supplied id.
        /// </summary>
        private void ApplyEvent(JumpBallRecoveredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var jumpBall = pbp.GetGameAction<JumpBall>(@event.GameActionId);
                var gameTime = new GameTime(@event.GameTime, pbp.GameRules);
                // The winner and loser come from the stored jumpers. For example, if Team1 wins,
                // the winner is JumpBallTeam1Player, and since the winner is not Team2 the loser
                // is JumpBallTeam2Player.
                var winnerPlayer = @event.WinnerTeamId == TeamIdDto.Team1 ? pbp.JumpBallTeam1Player : pbp.JumpBallTeam2Player;
                var loserPlayer = @event.WinnerTeamId == TeamIdDto.Team2 ? pbp.JumpBallTeam1Player : pbp.JumpBallTeam2Player;
                pbp.AddChildGameAction(
                    new JumpBallResult(@event.JumpBallWonId, gameTime, @event.WinnerTeamId, true, winnerPlayer,
                        jumpBall), jumpBall.Id);
                pbp.AddChildGameAction(
                    new JumpBallResult(@event.JumpBallLostId, gameTime, @event.WinnerTeamId.Opponent(), false,
                        loserPlayer, jumpBall), jumpBall.Id);
            });
        }

        /// <summary>
        /// Rewrites both results of an existing jump ball. First() expects exactly the won and lost
        /// pair created by JumpBallRecoveredEventDto.
        /// </summary>
        private void ApplyEvent(JumpBallEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var jumpBallResults = pbp.GetGameAction<JumpBall>(@event.GameActionId)
                    .GetChildren()
                    .OfType<JumpBallResult>()
                    .ToArray();
                var wonJumpBallResult = jumpBallResults.First(r => r.IsWon);
                var lostJumpBallResult = jumpBallResults.First(r => !r.IsWon);

                wonJumpBallResult.TeamId = @event.WinnerTeamId;
                // Each result takes the player id that matches its own team. For example, if Team2
                // wins, the won result gets Team2PlayerId and the lost result, now on Team1, gets
                // Team1PlayerId.
                wonJumpBallResult.Player =
                    pbp.GetPlayer(wonJumpBallResult.TeamId,
                        wonJumpBallResult.TeamId == TeamIdDto.Team1 ? @event.Team1PlayerId : @event.Team2PlayerId);

                lostJumpBallResult.TeamId = @event.WinnerTeamId.Opponent();
                lostJumpBallResult.Player =
                    pbp.GetPlayer(lostJumpBallResult.TeamId,
                        lostJumpBallResult.TeamId == TeamIdDto.Team1 ? @event.Team1PlayerId : @event.Team2PlayerId);
            });
        }

        /// <summary>
        /// A jump-ball situation has no team or player, only a time and a reason mapped to a
        /// situation type.
        /// </summary>
        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.AddGameAction(new JumpballSituation(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.Reason.ToJumpballSituationType()));
            });
        }

        /// <summary>
        /// Only the time and the situation type can change.
        /// </summary>
        private void ApplyEvent(JumpBallSituationEditedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.EditGameAction<JumpballSituation>(@event.GameActionId, jb => {
                    jb.Time = new GameTime(@event.GameTime, pbp.GameRules);
                    jb.Type = @event.Reason.ToJumpballSituationType();
                });
            });
        }

        /// <summary>
        /// Appends a team timeout with its mapped type.
        /// </summary>
        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var timeout = new Timeout(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId,
                    @event.TimeoutType.ToTimeoutType());
                pbp.AddGameAction(timeout);
            });
        }

        /// <summary>
        /// Places the timeout before or after the referenced action, as the other insert handlers
        /// do.
        /// </summary>
        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                var timeout = new Timeout(@event.GameActionId, new GameTime(@event.GameTime, pbp.GameRules), @event.TeamId,
                    @event.TimeoutType.ToTimeoutType());
                pbp.InsertGameAction(timeout, @event.Position.GameActionId,
                    @event.Position.Order == RelativeOrderDto.Before);
            });
        }

        /// <summary>
        /// Replaces the team, time and type of an existing timeout.
        /// </summary>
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

        /// <summary>
        /// Moves the listed actions so that they follow the target action; the ordering itself is
        /// handled by MoveGameActions.
        /// </summary>
        private void ApplyEvent(GameActionsMovedEventDto @event)
        {
            UpdatePlayByPlay(@event, pbp =>
            {
                pbp.MoveGameActions(@event.GameEventIds, @event.TargetEventIdToInsertAfter);
            });
        }

        /// <summary>
        /// Runs a handler's change while holding the fixture's value as a lock, the same lock
        /// GetPlayByPlay takes, so that a reader never sees a change half applied. The value is
        /// created on first use, so an event for an unknown fixture starts a new play-by-play.
        /// </summary>
        private void UpdatePlayByPlay(EventDto @event, Action<PlayByPlayValue> updater)
        {
            var pbp = GetOrCreateAggregatedValue(@event.FixtureId);
            lock (pbp)
            {
                updater(pbp);
            }
        }

        /// <summary>
        /// No further work is done after a fixture's value has been rebuilt.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, PlayByPlayValue aggregatedValue)
        {
        }
    }
}
