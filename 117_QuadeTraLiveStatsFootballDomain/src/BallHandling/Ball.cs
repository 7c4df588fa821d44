/*
 * Holds which team has the ball and where it is on the pitch, as an immutable value object
 * compared on both fields. Updates never modify an instance: ChangePossession and ChangeLocation
 * each return a new Ball that copies the field they do not replace.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;

namespace QuadeTra.LiveStats.Football.Domain.BallHandling
{
    internal class Ball : ValueObjectBase
    {
        public TeamId TeamInPossession { get; }
        public Location PitchLocation { get; }

        public Ball(TeamId teamInPossession, Location location)
        {
            TeamInPossession = teamInPossession;
            PitchLocation = location;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return TeamInPossession;
            yield return PitchLocation;
        }

        public Ball ChangePossession(TeamId team) => new Ball(team, PitchLocation);

        public Ball ChangeLocation(Location location, DangerZone dangerZone) => new Ball(TeamInPossession, location);
    }
}
