/*
 * Abstract base whose subclasses supply three read-only foul configurations: a default one and
 * separate men's and women's ones.
 */
using System.Web;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
{
    public abstract class FixtureFoulConfiguration
    {
        public abstract FoulConfiguration DefaultFoulConfiguration { get; }
        public abstract FoulConfiguration ManFoulConfiguration { get; }
        public abstract FoulConfiguration WomenFoulConfiguration { get; }
    }
}
