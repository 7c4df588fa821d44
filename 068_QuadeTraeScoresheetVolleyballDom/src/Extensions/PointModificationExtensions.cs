/*
 * Maps a point modification to the team it names.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions
{
    public static class PointModificationExtensions
    {
        public static TeamId? ToTeamId(this PointModification pointModification)
        {
            // Only TeamOne and TeamTwo map to a team. Every other value, including any other
            // member of the enum, returns null instead of throwing.
            switch (pointModification)
            {
                case PointModification.TeamOne:
                    return TeamId.TeamOne;

                case PointModification.TeamTwo:
                    return TeamId.TeamTwo;

                default:
                    return null;
            }
        }
    }
}
