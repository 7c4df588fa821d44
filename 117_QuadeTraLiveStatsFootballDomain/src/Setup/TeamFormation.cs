/*
 * Named formation holding a set of player locations, compared by name and locations. Changing the
 * locations yields a new formation with the same name rather than altering this one.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal sealed class TeamFormation : ValueObjectBase
    {
        public string Name { get; }
        public ReadOnlySet<PlayerFormationLocation> PlayerLocations { get; }

        public TeamFormation(string name, IEnumerable<PlayerFormationLocation> playerLocations)
        {
            // An empty name is rejected before anything is stored.
            Guard.ArgumentNotEmpty(name, nameof(name));

            Name = name;
            PlayerLocations = new ReadOnlySet<PlayerFormationLocation>(playerLocations);
        }

        public TeamFormation ChangeLocations(IEnumerable<PlayerFormationLocation> playerLocations)
        {
            return new TeamFormation(Name, playerLocations);
        }

        public IEnumerable<int> GetPlayerIds()
        {
            // Locations without a player id are skipped, so the result can be shorter than the
            // number of locations.
            return PlayerLocations.Where(l => l.PlayerId.HasValue).Select(l => l.PlayerId.Value);
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Name;
            yield return PlayerLocations;
        }
    }
}
