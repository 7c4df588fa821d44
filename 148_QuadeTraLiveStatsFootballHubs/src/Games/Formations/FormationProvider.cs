/*
 * Holds a fixed set of formation configurations and builds Formation objects from them on demand,
 * either all of them or one looked up by name.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Formations
{
    public static class FormationProvider
    {
        /// <summary>
        /// Each entry is validated when the static field is initialised, so an invalid one would
        /// make the whole class fail on first use. The 21 entries yield distinct names.
        /// </summary>
        private static readonly FormationConfiguration[] FormationConfigurations =
        {
            new(4, 0, 4, 0, 2),
            new(4, 0, 3, 0, 3),
            new(4, 0, 5, 0, 1),
            new(4, 2, 3, 0, 1),
            new(3, 0, 4, 0, 3),
            new(3, 0, 5, 0, 2),
            new(3, 0, 5, 1, 1),
            new(5, 0, 4, 0, 1),
            new(5, 0, 3, 0, 2),
            new(5, 0, 3, 1, 1),
            new(4, 0, 4, 1, 1),
            new(4, 1, 4, 0, 1),
            new(4, 0, 2, 2, 2),
            new(4, 0, 3, 2, 1),
            new(4, 0, 3, 1, 2),
            new(4, 2, 1, 0, 3),
            new(4, 1, 3, 0, 2),
            new(3, 0, 4, 2, 1),
            new(3, 0, 4, 1, 2),
            new(3, 2, 3, 0, 2),
            new(3, 0, 3, 3, 1)
        };

        public static Formation GetFormation(string formationName)
        {
            // Rebuilds the formations and returns the first whose name matches, for example
            // "4-4-2". An unknown name makes First throw InvalidOperationException.
            return GetAllFormations().First(f => f.Name == formationName);
        }

        public static IEnumerable<Formation> GetAllFormations()
        {
            var formationFactory = new FormationFactory();
            // The sequence is lazy, so formations are created again each time it is enumerated.
            return FormationConfigurations.Select(f => formationFactory.Create(f));
        }
    }
}
