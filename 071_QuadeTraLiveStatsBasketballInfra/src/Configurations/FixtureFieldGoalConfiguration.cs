/*
 * Gives the same field-goal configuration for every game type. Default is built once by
 * CreateDefault in the constructor, and Men, Women and Wheelchair all return that same object.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    internal partial class FixtureFieldGoalConfiguration :
        IGameSpecificConfiguration<FieldGoalConfiguration>
    {
        public FieldGoalConfiguration Default { get; }
        public FieldGoalConfiguration Men => Default;
        public FieldGoalConfiguration Women => Default;
        public FieldGoalConfiguration Wheelchair => Default;

        public FixtureFieldGoalConfiguration()
        {
            this.Default = CreateDefault();
        }
    }
}
