/*
 * Substitution payload with optional clock readings and an IsCompleted property declared again
 * here. It hides the one on AttributesBase, so the two hold separate values.
 */
using QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common;

namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Substitutions
{
    public sealed class SubstitutionAttributes : AttributesBase
    {
        public TimeSpan? ShotClock { get; set; }
        public DateTime? WallClock { get; set; }
        public bool IsCompleted { get; set; }
    }
}
