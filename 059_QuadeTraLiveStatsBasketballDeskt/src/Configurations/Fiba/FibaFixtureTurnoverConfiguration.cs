/*
 * Supplies FIBA turnover settings per game type, where the men's and women's properties forward to
 * the default rather than holding separate objects.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

internal sealed class FibaFixtureTurnoverConfiguration : IGameSpecificConfiguration<TurnoverConfiguration>
{
    public TurnoverConfiguration Default { get; }

    public TurnoverConfiguration Men => Default;

    public TurnoverConfiguration Women => Default;

    public TurnoverConfiguration Wheelchair { get; }
}
