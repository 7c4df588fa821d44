/*
 * Keeps a per-fixture score read model up to date from a stream of live-stats events and answers
 * score and shot queries from it. The constructor registers one handler per event type with the
 * base dispatcher. Every handler goes through OnEvent, which fetches or creates the fixture's
 * ScoreAggregatedValue and changes it while holding a lock on that object. Every query method
 * takes the same lock on the same object, so a read never sees a half-applied event. Shots get
 * points from the event: 0 for a miss, 1 for a made free throw, and 2 or 3 for a made field goal
 * depending on its location. Fouls, turnovers, timeouts and jump balls are kept only as game
 * actions with an id and a game time, and substitutions as groups.
 */
using System; 
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.DataContracts.Events;
using ScoringPoints = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.ScoringPointsDto;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator
{
    /// <summary>
    /// Implements IScoreProvider by handing each query to the fixture's ScoreAggregatedValue, and
    /// builds that value from the events the base class receives through the subscriber.
    /// </summary>
    public class ScoreReadModelAggregator : AltavelReadModelAggregator<ScoreAggregatedValue>, IScoreProvider
    {
        public ScoreReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber)
        {
            // The field goal and free throw handlers pass scoreValue.GameRules into Shot
            // constructors and into SetTime. Those calls therefore use whatever rules the last
            // GameRulesUpdatedEventDto set for that fixture.
            base.Dispatcher.Register<GameRulesUpdatedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FixtureClearedEventDto>(this, ApplyEvent);
            // Non-scoring events are registered as well. They are stored as game actions next to
            // the shots, so the Position on inserted events and the ids in
            // GameActionsMovedEventDto can refer to them.
            base.Dispatcher.Register<JumpBallRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<TimeoutRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<TurnoverRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<JumpBallSituationRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<SubstitutionGroupRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<TimeoutInsertedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<TurnoverInsertedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<SubstitutionGroupInsertedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<JumpBallSituationEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<TimeoutEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<TurnoverEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<SubstitutionGroupEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FieldGoalRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FieldGoalAllocatedToPlayerEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FieldGoalInsertedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FieldGoalEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FreeThrowRegisteredEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FreeThrowInsertedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FreeThrowEditedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);
            base.Dispatcher.Register<GameActionsMovedEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Returns the scoring statistics.
        /// </summary>
        public ScoringStatistics GetScoringStatistics(string fixtureId, MatchTimeRange timeRange = null)
        {
            // GetOrCreateAggregatedValue is also used by queries, so asking about a fixture with
            // no events yet creates an empty value instead of failing.
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            // This is the same monitor OnEvent takes, so the query cannot interleave with an event
            // update for the same fixture. Queries and updates for different fixtures lock
            // different objects and do not block each other.
            lock (aggregatedValue)
            {
                return aggregatedValue.GetScoringStatistics(timeRange);
            }
        }

        /// <summary>
        /// Gets the scores by period.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier.</param>
        /// <param name="timeRange">The period to include in the score.</param>
        public List<ScoreWithPeriod> GetScoresByPeriod(string fixtureId, MatchTimeRange timeRange = null)
        {
            // The optional timeRange is passed through unchanged. Its null meaning is decided by
            // ScoreAggregatedValue.
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            lock (aggregatedValue)
            {
                return aggregatedValue.GetScoresByPeriod(timeRange);
            }
        }

        /// <summary>
        /// Gets the scores by interval.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier.</param>        
        /// <returns>Array contains one field per interval. Each field contains the score up to that point in time</returns>
        public List<ScoreWithPeriod> GetScoresByInterval(string fixtureId)
        {
            // Takes no time range, unlike the period query. The per-interval split is decided
            // inside ScoreAggregatedValue.
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            lock (aggregatedValue)
            {
                return aggregatedValue.GetScoresByInterval();
            }
        }

        public Score GetCurrentScore(String fixtureId)
        {
            // Reads CurrentScore under the fixture lock so that a concurrent event cannot change
            // it mid-read.
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            lock (aggregatedValue)
            {
                return aggregatedValue.CurrentScore;
            }
        }

        /// <summary>
        /// Both action ids are nullable and forwarded as given. ScoreAggregatedValue decides what
        /// an open bound means.
        /// </summary>
        public Score GetScoreChange(string fixtureId, int? fromActionId, int? toActionId)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            lock (aggregatedValue)
            {
                return aggregatedValue.GetScoreChange(fromActionId, toActionId);
            }
        }

        public QuarterByQuarterScoring GetQuarterByQuarterPlayerScorings(string fixtureId, MatchTimeRange timeRange)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            lock (aggregatedValue)
            {
                return aggregatedValue.GetQuarterByQuarterPlayerScorings(timeRange);
            }
        }

        /// <summary>
        /// The player id arrays and the made, missed, 2-point and 3-point flags are forwarded
        /// unchanged as filters.
        /// </summary>
        public Shots GetShots(string fixtureId, MatchTimeRange timeRange, int[] team1PlayerIds, int[] team2PlayerIds, bool includeMade,
            bool includeMissed, bool include2Pointers, bool include3Pointers)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            lock (aggregatedValue)
            {
                return aggregatedValue.GetShots(timeRange, team1PlayerIds, team2PlayerIds, includeMade, includeMissed, include2Pointers, include3Pointers);
            }
        }

        /// <summary>
        /// Needs no extra work after a fixture is rebootstrapped. The rebuilt value is used as is.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, ScoreAggregatedValue aggregatedValue) { }

        private void ApplyEvent(GameRulesUpdatedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                // Only the stored rules are replaced. Shots that already exist are not touched
                // here.
                scoreValue.GameRules = @event.GameRules;
            });
        }

        private void ApplyEvent(FieldGoalRegisteredEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                // A miss scores 0 whatever the location. For a make, a location of Two gives 2 and
                // any other ScoringPoints value gives 3. For example, Succeeded=false at a Three
                // location gives 0, and Succeeded=true at Two gives 2.
                var points = @event.Succeeded
                                ? @event.Location.Points == ScoringPoints.Two
                                    ? 2
                                    : 3
                                : 0;

                // Unlike the inserted variant, no PlayerId is set here. A later
                // FieldGoalAllocatedToPlayerEventDto fills it in through EditShot.
                var shot = new Shot(@event.GameActionId, @event.GameTime, @event.TeamId, points, scoreValue.GameRules, @event.Location);

                // AddShot takes no position, unlike InsertShot, which places the shot at the
                // event's Position.
                scoreValue.AddShot(shot);
            });
        }

        private void ApplyEvent(FieldGoalAllocatedToPlayerEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                // Finds the shot by GameActionId and changes only its player.
                scoreValue.EditShot(@event.GameActionId, shot =>
                {
                    shot.PlayerId = @event.PlayerId;
                });
            });
        }

        private void ApplyEvent(FieldGoalInsertedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                var points = @event.Succeeded
                                ? @event.Location.Points == ScoringPoints.Two
                                    ? 2
                                    : 3
                                : 0;

                var shot = new Shot(@event.GameActionId, @event.GameTime, @event.TeamId, points, scoreValue.GameRules, @event.Location)
                            {
                                PlayerId = @event.PlayerId
                            };

                // Inserted at the given Position among the stored actions instead of being added,
                // so a shot recorded after the fact keeps its place in the sequence.
                scoreValue.InsertShot(shot, @event.Position);
            });
        }   

        private void ApplyEvent(FieldGoalEditedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                scoreValue.EditShot(@event.GameActionId, shot =>
                {
                    // Uses the same points mapping as registration, so an edit can turn a make
                    // into a miss (0) or change a 2 into a 3.
                    shot.Points = @event.Succeeded
                                ? @event.Location.Points == ScoringPoints.Two
                                    ? 2
                                    : 3
                                : 0;

                    // The time goes through SetTime together with the fixture's current rules, the
                    // same pair the constructor receives, instead of being assigned directly.
                    shot.SetTime(@event.GameTime, scoreValue.GameRules);
                    shot.TeamId = @event.TeamId;
                    shot.PlayerId = @event.PlayerId;
                    shot.Location = @event.Location;
                });
            });
        }

        private void ApplyEvent(FreeThrowRegisteredEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                // A free throw is worth 1 when made and 0 otherwise. It is created with a null
                // location because it has no field location.
                var shot = new Shot(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Succeeded ? 1 : 0, scoreValue.GameRules, null)
                            {
                                PlayerId = @event.PlayerId
                            };

                scoreValue.AddShot(shot);
            });
        }

        private void ApplyEvent(FreeThrowInsertedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                // Mirrors registration but places the shot at the event's Position.
                var shot = new Shot(@event.GameActionId, @event.GameTime, @event.TeamId, @event.Succeeded ? 1 : 0, scoreValue.GameRules, null)
                                {
                                    PlayerId = @event.PlayerId
                                };

                scoreValue.InsertShot(shot, @event.Position);
            });
        }

        private void ApplyEvent(FreeThrowEditedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                scoreValue.EditShot(@event.GameActionId, shot =>
                {
                    // Replaces the points, team, player and time. The location stays null as it
                    // was created.
                    shot.Points = @event.Succeeded ? 1 : 0;
                    shot.TeamId = @event.TeamId;
                    shot.PlayerId = @event.PlayerId;
                    shot.SetTime(@event.GameTime, scoreValue.GameRules);
                });
            });
        }

        private void ApplyEvent(FreeThrowResultUpdatedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                scoreValue.EditShot(@event.GameActionId, shot =>
                {
                    // Only the result changes. The team, player and time stay as they were.
                    shot.Points = @event.Succeeded ? 1 : 0;
                });
            });
        }

        private void ApplyEvent(GameActionRemovedEventDto @event)
        {
            // Removes the action by id whether it is a shot or another game action.
            // ScoreAggregatedValue resolves which one.
            OnEvent(@event, scoreValue => scoreValue.DeleteGameAction(@event.GameActionId));
        }

        private void ApplyEvent(GameActionFieldLocationModifiedEventDto @event)
        {
            // The lambda parameter named gameAction is the fixture's ScoreAggregatedValue, like
            // scoreValue in the other handlers.
            OnEvent(@event, gameAction =>
            {
                // Calls EditShotSafe, where the other shot edits call EditShot.
                gameAction.EditShotSafe(@event.GameActionId, shot =>
                {
                    shot.Location = @event.Location;

                    // A miss stays at 0. A make is rescored from the new location: Three gives 3
                    // and any other value gives 2. For example, a made 2 moved to a Three location
                    // becomes 3.
                    if (shot.Points != 0)
                    {
                        shot.Points = @event.Location.Points == ScoringPoints.Three ? 3 : 2;
                    }
                });
            });
        }

        private void ApplyEvent(FixtureClearedEventDto @event)
        {
            // Clear resets the fixture's value in place. It stays registered under the same
            // fixture id.
            OnEvent(@event, scoreValue => scoreValue.Clear());
        }

        private void ApplyEvent(SubstitutionGroupInsertedEventDto @event)
        {
            // Inserts the group's substitutions at Position, tagged with the group id and game
            // time.
            OnEvent(@event, scoreValue => scoreValue.InsertSubstitutions(@event.PlayerSubstitutions, @event.Position, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(FoulInsertedEventDto @event)
        {
            // Inserted fouls, turnovers and timeouts share this call. Only their id, game time and
            // position are used.
            OnEvent(@event, scoreValue => scoreValue.InsertGameAction(@event.GameActionId, @event.GameTime, @event.Position));
        }

        private void ApplyEvent(TurnoverInsertedEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.InsertGameAction(@event.GameActionId, @event.GameTime, @event.Position));
        }

        private void ApplyEvent(TimeoutInsertedEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.InsertGameAction(@event.GameActionId, @event.GameTime, @event.Position));
        }

        private void ApplyEvent(SubstitutionGroupRegisteredEventDto @event)
        {
            // Registered substitutions take no position, unlike the inserted path, and carry the
            // group id and game time.
            OnEvent(@event, scoreValue => scoreValue.RegisterSubstitutions(@event.PlayerSubstitutions, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(JumpBallSituationRegisteredEventDto @event)
        {
            // Registered non-scoring actions take no position and store only the id and game time.
            OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TurnoverRegisteredEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TimeoutRegisteredEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(JumpBallRegisteredEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.AddGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(SubstitutionGroupEditedEventDto @event)
        {
            // Modified, added and deleted substitutions are passed in one call, so the group is
            // updated in a single step under the lock.
            OnEvent(@event, scoreValue => scoreValue.EditSubstitutions(@event.ModifiedSubstitutions, @event.AddedSubstitutions, @event.DeletedSubstitutionIds, @event.GameTime, @event.SubstitutionGroupId));
        }

        private void ApplyEvent(FoulEditedEventDto @event)
        {
            // Edits of non-scoring actions update only their game time, which is all this read
            // model keeps for them.
            OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TurnoverEditedEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(TimeoutEditedEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        private void ApplyEvent(JumpBallSituationEditedEventDto @event)
        {
            OnEvent(@event, scoreValue => scoreValue.EditGameAction(@event.GameActionId, @event.GameTime));
        }

        /// <summary>
        /// Every event change passes through here. The fixture value is looked up by the event's
        /// FixtureId, so the first event for a fixture creates it.
        /// </summary>
        private void OnEvent(EventDto @event, Action<ScoreAggregatedValue> update)
        {
            ScoreAggregatedValue aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            lock (aggregatedValue)
            {
                // The update runs inside the lock. If it throws, the lock is still released, but
                // any changes the delegate made before the throw remain in the value.
                update(aggregatedValue);
            }
        }

        private void ApplyEvent(GameActionsMovedEventDto @event)
        {
            OnEvent(@event, scoreValue =>
            {
                // Moves the listed events so they follow TargetEventIdToInsertAfter. The value
                // keeps shots and other game actions together, so they can be moved together.
                scoreValue.MoveGameActions(@event.GameEventIds, @event.TargetEventIdToInsertAfter);
            });
        }
    }
}
