/*
 * Converts local pre-match test data into the upload DTOs of the pre-match test results API.
 * CreateTestSuite is the entry point: it copies ids and application details from MachineSpecs,
 * runs each statistician and test through the Translate overloads, and flattens the specs into
 * sixteen type and value pairs. The enum overloads throw on any value they do not map, and because
 * both Select calls are forced by ToArray, one unmapped role, environment or test type makes the
 * whole suite fail rather than producing a partial one.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using PreMatchTestsDto = QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient
{
	internal static class ModelTranslator
	{
		public static PreMatchTestsDto.StatisticianRole Translate(StatisticianRoleDto value)
		{
			switch (value)
			{
				case StatisticianRoleDto.Opertator: return PreMatchTestsDto.StatisticianRole.Operator;
				case StatisticianRoleDto.Caller: return PreMatchTestsDto.StatisticianRole.Caller;
				// Any role beyond Opertator and Caller has no upload counterpart, so it fails
				// instead of being mapped silently.
				default: throw new ArgumentOutOfRangeException("value", value, null);
			}
		}

		/// <summary>
		/// Only Production reports as production; Uat and Test are both
		/// uploaded as Test.
		/// </summary>
		public static PreMatchTestsDto.EnvironmentType Translate(EnvironmentType value)
		{
			switch (value)
			{
				case EnvironmentType.Production:
					return PreMatchTestsDto.EnvironmentType.Production;
				case EnvironmentType.Uat:
				case EnvironmentType.Test:
					return PreMatchTestsDto.EnvironmentType.Test;
				default:
					throw new ArgumentOutOfRangeException("value", value, null);
			}
		}

		/// <summary>
		/// InternetConnectivity throws InvalidOperationException rather than ArgumentOutOfRangeException, marking
		/// a known local-only value instead of an unknown one.
		/// </summary>
		public static PreMatchTestsDto.TestType Translate(TestType value)
		{
			switch (value)
			{
				case TestType.DownloadSpeed: return PreMatchTestsDto.TestType.DownloadSpeed;
				case TestType.UploadSpeed: return PreMatchTestsDto.TestType.UploadSpeed;
				case TestType.DateAndTime: return PreMatchTestsDto.TestType.DateTimeCheck;
				case TestType.LiveStream: return PreMatchTestsDto.TestType.LiveStream;
				case TestType.TvFeed: return PreMatchTestsDto.TestType.TvGraphichs;
				case TestType.PowerStatus: return PreMatchTestsDto.TestType.PowerStatus;
				case TestType.BatteryStatus: return PreMatchTestsDto.TestType.BatteryStatus;
				case TestType.InternetConnectivity:
					throw new InvalidOperationException(string.Format("Local-only test not supported by pre-match test results API: {0}.", value));
				default: throw new ArgumentOutOfRangeException("value", value, null);
			}
		}

		/// <summary>
		/// Returns null for a null source, so a null entry in the statisticians sequence becomes a
		/// null slot in the suite's array; a role without an upload counterpart throws from the
		/// role overload.
		/// </summary>
		public static PreMatchTestsDto.Statistician Translate(Statistician source)
		{
			if (source == null)
				return null;

			var target = new PreMatchTestsDto.Statistician();
			target.Id = source.Id;
			target.Role = Translate(source.Role);

			return target;
		}

		/// <summary>
		/// Null in gives null out, as with Statistician; Passed maps to Pass or Fail, and Data is
		/// copied unchanged into Value.
		/// </summary>
		public static PreMatchTestsDto.Test Translate(Test source)
		{
			if (source == null)
				return null;

			var target = new PreMatchTestsDto.Test();
			// Translated first, so an InternetConnectivity test throws before any result is set.
			target.Type = Translate(source.Type);
			target.Result = source.Passed ? PreMatchTestsDto.TestResult.Pass : PreMatchTestsDto.TestResult.Fail;
			target.Value = source.Data;

			return target;
		}

		/// <summary>
		/// specs must not be null, since its members are read directly; tests and statisticians
		/// must not be null either, because LINQ's Select rejects a null source.
		/// </summary>
		public static PreMatchTestsDto.TestSuite CreateTestSuite(int matchId, int leagueId, MachineSpecs specs, string internetType, 
			System.Collections.Generic.IEnumerable<Test> tests, System.Collections.Generic.IEnumerable<Statistician> statisticians)
		{
			var suite = new PreMatchTestsDto.TestSuite();
			suite.MatchId = matchId;
			suite.LeagueId = leagueId;
			suite.ApplicationName = specs.ApplicationName;
			suite.ApplicationVersion = specs.ApplicationVersion;
			suite.Environment = Translate(specs.ApplicationEnvironment);
			// ToArray runs each translation now, so an exception from any element surfaces inside
			// this call and no suite is returned.
			suite.Statisticians = statisticians.Select(Translate).ToArray();
			suite.Tests = tests.Select(Translate).ToArray();
			// Entries appear in the order listed here. Numbers are formatted with N2 under the
			// current culture, so a free memory of 2048.5 becomes 2,048.50 where commas group
			// thousands; screen size is built from width and height, so 1920 and 1080 give "1920 x
			// 1080"; a null, empty or whitespace internet type is sent as Unspecified.
			suite.DeviceInformation = new []
			{
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.OperatingSystem, specs.OperatingSystemName),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.DeviceName, specs.DeviceName),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.Processor, specs.ProcessorName),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.Language, specs.Language),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.SceenSize, string.Format("{0} x {1}", specs.ScreenWidthPx, specs.ScreenHeightPx)),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.Memory, specs.RamTotalMemoryMb.ToString("N2")),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.FreeMemory, specs.RamFreeMemoryMb.ToString("N2")),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.DiskSize, specs.DiskSizeMb.ToString("N2")),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.FreeDiskSize, specs.FreeDiskSpaceMb.ToString("N2")),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.IpAddress, specs.LocalIpAddress),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.AppLanguage, specs.ApplicationLanguage),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.RegionName, specs.RegionName),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.ShortTimeFormat, specs.ShortTimeFormat),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.ShortDateFormat, specs.ShortDateFormat),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.LongTimeFormat, specs.LongTimeFormat),
				MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType.InternetConnectionType, string.IsNullOrWhiteSpace(internetType) ? "Unspecified" : internetType)
			};

			return suite;
		}

		/// <summary>
		/// Pairs a type with its value; a null value is stored as is, for example when a specs
		/// string is unset.
		/// </summary>
		static PreMatchTestsDto.DeviceInfo MakeDeviceInfo(PreMatchTestsDto.DeviceInfoType itemType, string itemValue)
		{
			var info = new PreMatchTestsDto.DeviceInfo();
			info.Type = itemType;
			info.Value = itemValue;
			return info;
		}
	}
}
