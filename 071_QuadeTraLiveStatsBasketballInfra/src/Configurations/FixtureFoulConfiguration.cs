/*
 * Maps game types to foul configurations. Default, Men and Women are separate get-only properties,
 * while Wheelchair returns whatever Default holds.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    internal class FixtureFoulConfiguration :
        IGameSpecificConfiguration<FoulConfiguration>
    {
        public FoulConfiguration Default { get; }
        public FoulConfiguration Men { get; }
        public FoulConfiguration Women { get; }
        public FoulConfiguration Wheelchair => Default;
    }
}
