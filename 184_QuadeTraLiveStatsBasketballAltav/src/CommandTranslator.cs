/*
 * Converts a statistician view model from game setup into the domain StatisticianInfo, mapping the
 * role enum case by case. A null model yields null instead of throwing, while an unmapped role
 * throws.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs
{
    public static class CommandTranslator
    {
        public static StatisticianInfo Translate(GameSetup.StatisticiansInfo.StatisticianViewModel model)
        {
            if (model == null)
                return null;

            // The role is translated before construction, so an unmapped role throws here and no
            // StatisticianInfo is built.
            return new StatisticianInfo(model.Id, Translate(model.Role), model.Name, model.Surname);
        }

        private static StatisticianRole Translate(StatisticianRoleDto value)
        {
            switch (value)
            {
                case StatisticianRoleDto.Opertator:
                    return StatisticianRole.Opertator;
                case StatisticianRoleDto.Caller:
                    return StatisticianRole.Caller;
                // Any value other than the two mapped roles, such as an integer cast to the enum,
                // throws ArgumentOutOfRangeException carrying that value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
