/*
 * Extension methods that map a formation into two model shapes. Both keep the name and the order
 * of locations and copy X and Y into new Location objects; only the team shape keeps each
 * location's position.
 */
using System.Linq;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Translators
{
    public static class FormationTranslators
    {
        public static Models.Formations.TeamFormation ToTeamFormation(this Formations.Formation formation)
        {
            return new Models.Formations.TeamFormation()
            {
                Name = formation.Name,
                PlayerLocations = formation.Locations.Select(l => new Models.Formations.PlayerFormationLocation()
                {
                    Position = l.Position,
                    Location = new Models.Location()
                    {
                        X = l.Location.X,
                        Y = l.Location.Y
                    }
                }).ToArray()
            };
        }

        /// <summary>
        /// Position is dropped here, so the result holds only the ordered coordinates.
        /// </summary>
        public static Models.Formations.Formation ToConfigurationFormation(this Formations.Formation formation)
        {
            return new Models.Formations.Formation()
            {
                Name = formation.Name,
                Locations = formation.Locations.Select(l => new Models.Location()
                {
                    X = l.Location.X,
                    Y = l.Location.Y
                }).ToArray()
            };
        }
    }
}
