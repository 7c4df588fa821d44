/*
 * Converts statistician info from the event data contracts into the details DTO of this namespace.
 * The role is mapped through a private switch that accepts only Operator and Caller.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    using System;

    public static class ModelTranslator
    {
        public static StatisticianDetailsDto Translate(DataContracts.Events.StatisticianInfoDto info)
        {
            // A null input returns null rather than throwing, so callers must handle a missing
            // statistician.
            if (info == null)
            {
                return null;
            }
            
            return new StatisticianDetailsDto
            {
                Id = info.Id,
                Role = Translate(info.Role),
                Name = info.Name,
                Surname = info.Surname,
            };
        }

        private static StatisticianRoleDto Translate(DataContracts.Events.StatisticianRoleDto role)
        {
            switch (role)
            {
                case DataContracts.Events.StatisticianRoleDto.Operator:
                    return StatisticianRoleDto.Operator;
                case DataContracts.Events.StatisticianRoleDto.Caller:
                    return StatisticianRoleDto.Caller;
                // Any role other than Operator or Caller throws ArgumentOutOfRangeException, so a
                // new source role needs its own case here.
                default:
                    throw new ArgumentOutOfRangeException(nameof(role), role, null);
            }
        }
    }
}
