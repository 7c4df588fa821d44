/*
 * Supplies the shot subtype choices for each game variant. The constructor builds Default and
 * Wheelchair once, and Men and Women return Default rather than holding their own value. Each
 * court zone gets groups of subtypes, and QuickShot gets a flat list.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
    internal partial class FixtureFieldGoalConfiguration : IGameSpecificConfiguration<FieldGoalConfiguration>
    {
        public FieldGoalConfiguration Default { get; }
        /// <summary>
        /// Men and Women read Default on each call, so they always match it.
        /// </summary>
        public FieldGoalConfiguration Men => Default;
        public FieldGoalConfiguration Women => Default;

        public FieldGoalConfiguration Wheelchair { get; }

        public FixtureFieldGoalConfiguration()
        {
            Default = CreateDefault();
            Wheelchair = CreateWheelchair();
        }

        private FieldGoalConfiguration CreateWheelchair()
        {
            // Inside the paint offers five subtypes in three groups. Outside the paint and
            // three-point shots offer only JumpShot, Hook and Dunk, one per group.
            var inside = new[]
            {
                new[] { FieldGoalSubtype.JumpShot, FieldGoalSubtype.Layup },
                new[] { FieldGoalSubtype.Hook, FieldGoalSubtype.TipIn },
                new[] { FieldGoalSubtype.Dunk }
            };
            var outside = new[]
            {
                new[] { FieldGoalSubtype.JumpShot },
                new[] { FieldGoalSubtype.Hook },
                new[] { FieldGoalSubtype.Dunk }
            };
            var three = new[]
            {
                new[] { FieldGoalSubtype.JumpShot },
                new[] { FieldGoalSubtype.Hook },
                new[] { FieldGoalSubtype.Dunk }
            };
            // QuickShot is a flat array rather than groups, and it holds only Layup.
            var quick = new[]
            {
                FieldGoalSubtype.Layup
            };
            return new FieldGoalConfiguration
            {
                InsideThePaint = inside,
                OutsideThePaint = outside,
                ThreePoints = three,
                QuickShot = quick
            };
        }
    }
}
