/*
 * Supplies FIBA head coach challenge settings per game type, giving wheelchair games a separate
 * configuration while men's and women's games share the default one.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

public sealed class FibaFixtureHeadCoachChallengeConfiguration : IGameSpecificConfiguration<HeadCoachChallengeConfiguration>
{
    public FibaFixtureHeadCoachChallengeConfiguration()
    {
        // Men and Women both return this object, so it governs three game types.
        Default = new HeadCoachChallengeConfiguration(1, true);
        Wheelchair = new HeadCoachChallengeConfiguration(0, false);
    }

    public HeadCoachChallengeConfiguration Default { get; }
    public HeadCoachChallengeConfiguration Men => Default;
    public HeadCoachChallengeConfiguration Women => Default;
    public HeadCoachChallengeConfiguration Wheelchair { get; }
}
