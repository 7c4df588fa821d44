/*
 * Converts live-stats values into the forms the data-warehouse stream uses. A time span becomes a
 * minutes:seconds:hundredths string. Statistician roles, timeout counting styles and team member
 * info are mapped onto their warehouse counterparts. The enum translations throw for any value
 * without a warehouse equivalent, while the member translation passes null through.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using DwhPersonInfo = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.PersonInfo;
using DwhStatisticianType = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.StatisticianType;
using DwhTimeoutCountingStyle = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts.TimeoutCountingStyle;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.Extensions
{
	internal static class DwhFormatExtensions
	{
		public static string ToDwhGameTime(this TimeSpan timeSpan)
		{
			// Prints only minutes, seconds and hundredths, so hours are dropped: 1 min 5.25 s
			// gives "01:05:25", and 1 h 2 min 3 s gives "02:03:00".
			return timeSpan.ToString(@"mm\:ss\:ff");
		}

		public static DwhStatisticianType Translate(DataContracts.Events.StatisticianRoleDto role)
		{
			switch (role)
			{
				case DataContracts.Events.StatisticianRoleDto.Operator:
					return DwhStatisticianType.Operator;
				case DataContracts.Events.StatisticianRoleDto.Caller:
					return DwhStatisticianType.Caller;
				default:
					// Any role other than Operator or Caller ends here.
					throw new NotSupportedException($"Statistician role {role} is not supported by DWH.");
			}
		}

		public static DwhTimeoutCountingStyle Translate(TimeoutCountingStyleDto value)
		{
			switch (value)
			{
				case TimeoutCountingStyleDto.Half:
					return DwhTimeoutCountingStyle.Half;
				case TimeoutCountingStyleDto.Period:
					return DwhTimeoutCountingStyle.Period;
				default:
					throw new NotSupportedException($"Timeouts Counting Style is not supported: {value}.");
			}
		}

		public static DwhPersonInfo Translate(DataContracts.Events.TeamMemberInfoDto teamMemberInfo)
		{
			// Null input yields null rather than an empty person.
			if (teamMemberInfo is null)
				return null;

			return new DwhPersonInfo
			{
				PersonId = teamMemberInfo.ExternalId,
				FirstName = teamMemberInfo.Name,
				FamilyName = teamMemberInfo.Surname
			};
		}
	}
}
