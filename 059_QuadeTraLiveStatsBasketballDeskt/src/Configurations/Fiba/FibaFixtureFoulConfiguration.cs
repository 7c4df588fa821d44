/*
 * Supplies FIBA foul settings per game type, with men's and women's games returning the same
 * object as the default.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

internal sealed class FibaFixtureFoulConfiguration : IGameSpecificConfiguration<FoulConfiguration>
{
    public FoulConfiguration Default { get; }

    public FoulConfiguration Wheelchair { get; }

    public FoulConfiguration Men => Default;

    public FoulConfiguration Women => Default;
}
