/*
 * Converts phase, game-time and location values between domain event types and this assembly's
 * aggregator types. Every conversion maps null to null.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;

namespace QuadeTra.LiveStats.Football.Aggregators.Translators
{
    public static class EventTranslator
    {
        public static PhaseTime? Translate(this GameTime? gameTime)
        {
            return gameTime == null ? null : new PhaseTime(Translate(gameTime.Phase), gameTime.Time);
        }

        public static Phase? Translate(this Domain.Events.Phases.Phase? phase)
        {
            // Building through the Phase constructor means a domain phase numbered below one, or a
            // shootout numbered other than one, throws here.
            return phase == null ? null : new Phase(phase.Number, phase.Type);
        }

        public static Location? Translate(this Domain.Events.Location? location)
        {
            return location == null ? null : new Location(location.X, location.Y);
        }

        public static Domain.Events.Location? Translate(this Location? location)
        {
            if (location == null)
            {
                return null;
            }

            // Copies both coordinates into a new mutable domain location object.
            return new Domain.Events.Location
            {
                X = location.X,
                Y = location.Y
            };
        }
    }
}
