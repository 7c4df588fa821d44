/*
 * Turnover settings per game variant. As with fouls, Men and Women forward to Default on each
 * read, while Wheelchair is a separate getter-only property.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
    internal class FixtureTurnoverConfiguration : IGameSpecificConfiguration<TurnoverConfiguration>
    {
        public TurnoverConfiguration Default { get; }

        public TurnoverConfiguration Men => Default;
        public TurnoverConfiguration Women => Default;

        public TurnoverConfiguration Wheelchair { get; }
    }
}
