/*
 * Abstract base whose subclasses supply one default field goal configuration for a fixture.
 */
using System.Web;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
{
    public abstract class FixtureFieldGoalConfiguration
    {
        public abstract FieldGoalConfiguration DefaultFieldGoalConfiguration { get; }
    }
}
