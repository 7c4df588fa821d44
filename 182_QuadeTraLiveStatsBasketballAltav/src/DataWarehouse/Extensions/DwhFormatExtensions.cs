/*
 * Extension methods convert live-stream event values into the data-warehouse forms: a game clock
 * string, warehouse statistician and timeout-style values, and a person record for a team member.
 * The two enum translations map case by case and throw NotSupportedException for any value without
 * a case, so a failed translation stops the caller instead of sending a guessed value.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse;
using StatisticianRoleDto = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.StatisticianRoleDto;
using StatisticianType = QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts.StatisticianType;
using TimeoutCountingStyleDto = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.TimeoutCountingStyleDto;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.Extensions
{
    internal static class DwhFormatExtensions
    {
        /// <summary>
        /// Only the minutes component (0 to 59), seconds and hundredths are written, so hours are
        /// dropped: a TimeSpan of 1:05:30.257 gives "05:30:25", since "ff" truncates the 257 ms to
        /// 25 hundredths.
        /// </summary>
        public static string ToDwhGameTime(this TimeSpan timeSpan)
        {
            return timeSpan.ToString("mm\\:ss\\:ff");
        }

        /// <summary>
        /// Only Opertator and Caller have a warehouse type; any other role throws, so a new role needs a case
        /// here before it is sent.
        /// </summary>
        public static StatisticianType Translate(this StatisticianRoleDto role)
        {
            switch (role)
            {
                case StatisticianRoleDto.Opertator:

                    return StatisticianType.Operator;

                case StatisticianRoleDto.Caller:

                    return StatisticianType.Caller;

                default:
                    throw new NotSupportedException($"Statistician role {role} is not supported by DWH.");
            }
        }

        /// <summary>
        /// Only Half and Period have a warehouse equivalent, so any other counting style throws
        /// rather than being sent.
        /// </summary>
        public static DataWarehouse.LiveStream.DataContracts.TimeoutCountingStyle Translate(this TimeoutCountingStyleDto value)
        {
            switch (value)
            {
                case TimeoutCountingStyleDto.Half:
                    return DataWarehouse.LiveStream.DataContracts.TimeoutCountingStyle.Half;

                case TimeoutCountingStyleDto.Period:
                    return DataWarehouse.LiveStream.DataContracts.TimeoutCountingStyle.Period;

                default:
                    throw new NotSupportedException($"Timeouts Counting Style is not supported: {value}.");
            }
        }

        /// <summary>
        /// A null member gives a null PersonInfo, so callers can pass optional coaches straight
        /// through; ExternalId becomes the warehouse PersonId, Name the FirstName and Surname the
        /// FamilyName.
        /// </summary>
        public static PersonInfo Translate(this TeamMemberInfoDto teamMemberInfo)
        {
            return teamMemberInfo == null
                ? null
                : new PersonInfo
                {
                    PersonId = teamMemberInfo.ExternalId,
                    FirstName = teamMemberInfo.Name,
                    FamilyName = teamMemberInfo.Surname
                };
        }
    }
}
