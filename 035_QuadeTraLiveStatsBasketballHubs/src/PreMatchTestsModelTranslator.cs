/*
 * Converts statistician view models into pre-match test statisticians and translates each role. A
 * null array gives an empty array, and null elements stay null in their slot, so the output length
 * matches the input. An unknown role throws ArgumentOutOfRangeException.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs
{
    using System;

    using Basketball.DataContracts.Events;
    using GameSetup.StatisticiansInfo;
    using PreMatchTests;

    public static class PreMatchTestsModelTranslator
    {
        public static Statistician[] Translate(StatisticianViewModel[] items)
        {
            return items == null ? Array.Empty<Statistician>() : Array.ConvertAll(items, Translate);
        }

        private static Statistician Translate(StatisticianViewModel model)
        {
            if (model == null)
            {
                return null;
            }

            return new Statistician
            {
                Id = model.Id,
                Role = Translate(model.Role),
            };
        }

        /// <summary>
        /// Opertator is the DTO's own spelling and maps to Operator.
        /// </summary>
        private static StatisticianRole Translate(StatisticianRoleDto roleDto)
        {
            return roleDto switch
            {
                StatisticianRoleDto.Opertator => StatisticianRole.Operator,
                StatisticianRoleDto.Caller => StatisticianRole.Caller,
                _ => throw new ArgumentOutOfRangeException(nameof(roleDto), roleDto, null)
            };
        }
    }
}
