/*
 * Abstract base whose subclasses supply three read-only turnover configurations: a default one,
 * plus men's and women's variants.
 */
using System.Web;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
{
    public abstract class FixtureTurnoverConfiguration
    {
        public abstract TurnoverConfiguration DefaultTurnoverConfiguration { get; }
        public abstract TurnoverConfiguration ManTurnoverConfiguration { get; }
        public abstract TurnoverConfiguration WomenTurnoverConfiguration { get; }
    }
}
