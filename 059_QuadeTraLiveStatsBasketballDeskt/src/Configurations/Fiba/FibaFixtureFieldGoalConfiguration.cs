/*
 * Supplies FIBA field goal settings per game type. Men's and women's games reuse the default
 * instance, while wheelchair games get their own, and both are built once when the object is
 * created.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba;

internal sealed partial class FibaFixtureFieldGoalConfiguration : IGameSpecificConfiguration<FieldGoalConfiguration>
{
    public FieldGoalConfiguration Men => Default;

    public FieldGoalConfiguration Women => Default;

    public FieldGoalConfiguration Default { get; } = CreateDefault();

    public FieldGoalConfiguration Wheelchair { get; } = CreateWheelchair();
}
