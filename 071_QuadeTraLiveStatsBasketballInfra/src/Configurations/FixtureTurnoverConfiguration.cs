/*
 * Maps game types to a turnover configuration. Men, Women and Wheelchair all forward to Default,
 * so a single value serves every game type.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    internal class FixtureTurnoverConfiguration :
        IGameSpecificConfiguration<TurnoverConfiguration>
    {
        public TurnoverConfiguration Default { get; }
        public TurnoverConfiguration Men => Default;
        public TurnoverConfiguration Women => Default;
        public TurnoverConfiguration Wheelchair => Default;
    }
}
