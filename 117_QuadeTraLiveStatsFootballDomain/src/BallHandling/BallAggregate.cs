/*
 * Tracks the ball's pitch location, the team in possession, and each team's attack direction for
 * one fixture. Every ball change is requested by publishing a BallMovedEvent. The ball field is
 * replaced only in the handler for that event, which is registered with the dispatcher. Attack
 * directions are overwritten by whichever direction event is handled last. The possession's attack
 * direction is derived from these stored values.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Domain.Translators;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.BallHandling
{
    public class BallAggregate : AggregateBase
    {
        /// <summary>
        /// The ball is replaced whole on each handled move rather than mutated, so each snapshot
        /// pairs a location with a possession.
        /// </summary>
        private Ball ball;

        public BallAggregate(Func<string> fixtureIdProvider, SequencedIdProvider sequencedId, EventDispatcher eventDispatcher) : base(
            fixtureIdProvider,
            sequencedId,
            eventDispatcher)
        {
            // A new fixture starts with no team in possession and no location.
            ball = new Ball(TeamId.None, null);
            EventDispatcher.Register<BallMovedEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamsAttackDirectionManuallyUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<TeamsAttackDirectionUpdatedEvent>(this, HandleEvent);
            EventDispatcher.Register<KickOffAttackDirectionsChosenEvent>(this, HandleEvent);
        }

        private void HandleEvent(TeamsAttackDirectionUpdatedEvent @event)
        {
            TeamOneAttackDirection = @event.TeamOneAttackDirection;
            TeamTwoAttackDirection = @event.TeamTwoAttackDirection;
        }
        public Location PitchLocation => ball.PitchLocation;
        internal TeamId TeamInPossession => ball.TeamInPossession;

        /// <summary>
        /// Both directions start at the enum's default until a direction event arrives.
        /// </summary>
        internal AttackDirection TeamOneAttackDirection { get; set; }
        internal AttackDirection TeamTwoAttackDirection { get; set; }

        private void HandleEvent(KickOffAttackDirectionsChosenEvent @event)
        {
            TeamOneAttackDirection = @event.TeamOneAttackDirection;
            TeamTwoAttackDirection = @event.TeamTwoAttackDirection;
        }

        internal void ChangeBallPossession(GameTime gameTime, TeamId teamInPossession, bool clearLocation = false)
        {
            // When clearLocation is true the location is cleared and possession changes. Otherwise
            // the current location is kept.
            MoveBall(gameTime, clearLocation ? null : PitchLocation, teamInPossession);
        }
        internal void ChangeBallLocation(GameTime gameTime, Location newLocation)
        {
            MoveBall(gameTime, newLocation, TeamInPossession);
        }
        
        internal void KickOffBallFromMiddle(GameTime gameTime, TeamId teamId)
        {
            MoveBall(gameTime, Location.Center(), teamId);
        }
        
        internal void MoveBall(GameTime gameTime, Location location, TeamId teamInPossession)
        {
            // Publishes only when the location (compared with Location's != operator) or the
            // possession actually differs. Repeated calls with the same values therefore add no
            // events.
            if (PitchLocation != location || teamInPossession != TeamInPossession)
            {
                var @event = new BallMovedEvent
                {
                    ActualTimeUtc = gameTime.ActualTimeUtc,
                    GameTime = gameTime.Translate(),
                    Location = location.Translate(),
                    TeamInPossession = teamInPossession
                };
                PublishEvent(@event);
            }
        }
        /// <summary>
        /// Keeps the current possession and publishes only if the location changes.
        /// </summary>
        internal void MoveBall(GameTime gameTime, Location location)
        {
            if (PitchLocation != location)
            {
                var positionObj = location.Translate();
                var ballPosession = TeamInPossession;
                
                var @event = new BallMovedEvent
                {
                    ActualTimeUtc = gameTime.ActualTimeUtc,
                    GameTime = gameTime.Translate(),
                    Location = positionObj,
                    TeamInPossession = ballPosession
                };
                PublishEvent(@event);
            }
        }
        
        internal void ClearBallFromPitch(GameTime gameTime)
        {
            // The event fires only when a location is set, and possession is left as it is.
            if (PitchLocation != null)
            {
                var @event = new BallMovedEvent
                {
                    ActualTimeUtc = gameTime.ActualTimeUtc,
                    GameTime = gameTime.Translate(),
                    Location = null,
                    TeamInPossession = TeamInPossession
                };
                PublishEvent(@event);
            }
        }

        internal void ClearBallAndTeam(GameTime gameTime)
        {
            // Goes through MoveBall, so no event is published when the ball is already off the
            // pitch with no team.
            MoveBall(gameTime, null, TeamId.None);
        }

        private void HandleEvent(BallMovedEvent @event)
        {
            // The event carries the translated location form, so it is translated back into a
            // domain Location here.
            ball = new Ball(@event.TeamInPossession, @event.Location.Translate());
        }

        internal AttackDirection GetAttackDirection()
        {
            return GetAttackDirection(TeamInPossession);
        }

        private AttackDirection GetAttackDirection(TeamId teamId)
        {
            // TeamId.None, or any value other than the two teams, yields Undefined. So a ball with
            // no possession has no attack direction.
            return teamId switch
            {
                TeamId.TeamOne => TeamOneAttackDirection,
                TeamId.TeamTwo => TeamTwoAttackDirection,
                _ => AttackDirection.Undefined

            };
        }
    }
}
