using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    public static class PreMatchTestsModelTranslator
    {
        /// <summary>
        /// A null array yields an empty array, never null; null entries stay null in the result.
        /// </summary>
        public static Statistician[] Translate(StatisticianViewModel[] items)
        {
            return items != null
                ? Array.ConvertAll(items, Translate)
                : new Statistician[0];
        }

        /// <summary>
        /// Null view models pass through as null rather than throwing.
        /// </summary>
        private static Statistician Translate(StatisticianViewModel model)
        {
            if (model == null)
            {
                return null;
            }

            return new Statistician
            {
                Id = model.Id,
                Role = Translate(model.Role)
            };
        }

        /// <summary>
        /// Only home and away roles map; any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private static StatisticianRole Translate(StatisticianRoleDto roleDto)
        {
            switch (roleDto)
            {
                case StatisticianRoleDto.HomeTeamStatistician:
                    return StatisticianRole.HomeTeamStatistician;
                case StatisticianRoleDto.AwayTeamStatistician:
                    return StatisticianRole.AwayTeamStatistician;
                default:
                    throw new ArgumentOutOfRangeException(nameof(roleDto), roleDto, null);
            }
        }
    }
}
