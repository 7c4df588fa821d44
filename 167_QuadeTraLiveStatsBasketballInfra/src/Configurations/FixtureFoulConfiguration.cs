/*
 * Foul settings per game variant. Men and Women are not stored separately but return whatever
 * Default holds.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
    internal class FixtureFoulConfiguration : IGameSpecificConfiguration<FoulConfiguration>
    {
        public FoulConfiguration Default { get; }

        public FoulConfiguration Wheelchair { get; }

        public FoulConfiguration Men => Default;
        public FoulConfiguration Women => Default;
    }
}
