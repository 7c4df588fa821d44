/*
 * Converts the client's pre-match test contracts into the warehouse TestSuite contract.
 * CreateTestSuite is the public entry point: it flattens system and application information into
 * DeviceInfo type/value pairs and adds two time entries when a DateTimeTest is present. It then
 * maps environment, statisticians and tests through the private Translate overloads, which the
 * Select calls pick by element type. Enum values without a case throw ArgumentOutOfRangeException,
 * so a new enum member on either side needs a case here. Null statisticians or tests become null
 * entries in the output arrays instead of being dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients
{
    /// <summary>
    /// Contains methods that translate Common client data contracts into DataWarehouse-specific data contracts.
    /// </summary>
    internal static class ModelTranslator
    {
        private static StatisticianRole Translate(PreMatchTests.StatisticianRole value)
        {
            switch (value)
            {
                case PreMatchTests.StatisticianRole.Operator:
                    return StatisticianRole.Operator;

                case PreMatchTests.StatisticianRole.Caller:
                    return StatisticianRole.Caller;

                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }
        }

        private static EnvironmentType Translate(Configuration.Environments.EnvironmentType value)
        {
            switch (value)
            {
                case Configuration.Environments.EnvironmentType.Production:
                    return EnvironmentType.Production;

                // The warehouse has no local environment; local runs are of the Test environment.
                case Configuration.Environments.EnvironmentType.Test:
                    return EnvironmentType.Test;

                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }
        }

        /// <summary>
        /// Most cases map one to one; DateAndTime becomes DateTimeCheck and TvFeed becomes
        /// TvGraphics, the only renamed members.
        /// </summary>
        private static TestType Translate(PreMatchTests.TestType value)
        {
            switch (value)
            {
                case PreMatchTests.TestType.DownloadSpeed:
                    return TestType.DownloadSpeed;

                case PreMatchTests.TestType.UploadSpeed:
                    return TestType.UploadSpeed;

                case PreMatchTests.TestType.DateAndTime:
                    return TestType.DateTimeCheck;

                case PreMatchTests.TestType.LiveStream:
                    return TestType.LiveStream;

                case PreMatchTests.TestType.TvFeed:
                    return TestType.TvGraphics;

                case PreMatchTests.TestType.PowerStatus:
                    return TestType.PowerStatus;

                case PreMatchTests.TestType.BatteryStatus:
                    return TestType.BatteryStatus;

                case PreMatchTests.TestType.FreeDiskSpace:
                    return TestType.FreeDiskSpace;

                case PreMatchTests.TestType.Memory:
                    return TestType.Memory;
                    
                case PreMatchTests.TestType.OperatingSystemVersion:
                    return TestType.OperatingSystemVersion;

                case PreMatchTests.TestType.ScreenResolution:
                    return TestType.ScreenResolution;

                // Local-environment tests have no warehouse counterpart. Because CreateTestSuite
                // translates every element of tests, a single such test aborts the whole suite, so
                // callers must remove them first, for example with IsLocalTest.
                case PreMatchTests.TestType.LocalEnvironment:
                    throw new InvalidOperationException($"Local-only test not supported by pre-match test results API: {value}.");

                case PreMatchTests.TestType.RemoteDataHeartbeat:
                    return TestType.RemoteDataHeartbeat;
                
                default:
                    throw new ArgumentOutOfRangeException("value", value, null);
            }
        }

        /// <summary>
        /// Returning null for null input lets Select pass nulls through; Role goes through the role
        /// mapping, which throws on any role other than Operator or Caller.
        /// </summary>
        private static Statistician Translate(PreMatchTests.Statistician source)
        {
            if (source == null)
            {
                return null;
            }

            return new Statistician
            {
                Id = source.Id,
                Role = Translate(source.Role)
            };
        }

        /// <summary>
        /// The boolean Passed becomes a Pass or Fail result, and Data is carried over unchanged as
        /// the free-form Value.
        /// </summary>
        private static Test Translate(PreMatchTests.Test source)
        {
            if (source == null)
            {
                return null;
            }

            return new Test
            {
                Type = Translate(source.Type),
                Result = source.Passed ? TestResult.Pass : TestResult.Fail,
                Value = source.Data
            };
        }

        private static DeviceInfo MakeDeviceInfo(DeviceInfoType itemType, string itemValue)
        {
            return new DeviceInfo
            {
                Type = itemType,
                Value = itemValue
            };
        }

        public static TestSuite CreateTestSuite(
                    int matchId, 
                    int leagueId,
                    ApplicationInformation applicationInformation,
                    SystemInformation systemInformation,
                    string internetType,
                    PreMatchTests.Test[] tests,
                    IEnumerable<PreMatchTests.Statistician> statisticians)
        {
            // OfType skips null entries and yields DateTimeTest instances; only the first is used,
            // and when there is none the two time entries are left out.
            var dateTimeTest = tests.OfType<PreMatchTests.DateTimeTest>().FirstOrDefault();

            // Sizes use the N2 format with the current culture, so 8192.5 MB becomes "8,192.50"
            // under en-US. Screen size is "width x height", for example "1920 x 1080". A null or
            // whitespace internet type is sent as "Unspecified".
            List<DeviceInfo> deviceInformation = new List<DeviceInfo>
            {
                MakeDeviceInfo(DeviceInfoType.OperatingSystem,        systemInformation.OperatingSystemName),
                MakeDeviceInfo(DeviceInfoType.OperatingSystemVersion, systemInformation.OperatingSystemVersion),
                MakeDeviceInfo(DeviceInfoType.DeviceName,             systemInformation.DeviceName),
                MakeDeviceInfo(DeviceInfoType.Processor,              systemInformation.ProcessorName),
                MakeDeviceInfo(DeviceInfoType.Language,               systemInformation.Language),
                MakeDeviceInfo(DeviceInfoType.ScreenSize,             $"{systemInformation.ScreenWidthPx} x {systemInformation.ScreenHeightPx}"),
                MakeDeviceInfo(DeviceInfoType.Memory,                 systemInformation.RamTotalMemoryMb.ToString("N2")),
                MakeDeviceInfo(DeviceInfoType.FreeMemory,             systemInformation.RamFreeMemoryMb.ToString("N2")),
                MakeDeviceInfo(DeviceInfoType.DiskSize,               systemInformation.DiskSizeMb.ToString("N2")),
                MakeDeviceInfo(DeviceInfoType.FreeDiskSize,           systemInformation.FreeDiskSpaceMb.ToString("N2")),
                MakeDeviceInfo(DeviceInfoType.IpAddress,              systemInformation.LocalIpAddress),
                MakeDeviceInfo(DeviceInfoType.AppLanguage,            applicationInformation.Language.ToDotNetCultureName()),
                MakeDeviceInfo(DeviceInfoType.RegionName,             systemInformation.RegionName),
                MakeDeviceInfo(DeviceInfoType.ShortTimeFormat,        systemInformation.ShortTimeFormat),
                MakeDeviceInfo(DeviceInfoType.ShortDateFormat,        systemInformation.ShortDateFormat),
                MakeDeviceInfo(DeviceInfoType.LongTimeFormat,         systemInformation.LongTimeFormat),
                MakeDeviceInfo(DeviceInfoType.InternetConnectionType, string.IsNullOrWhiteSpace(internetType) ? "Unspecified" : internetType),
                MakeDeviceInfo(DeviceInfoType.TimeZone,               systemInformation.Timezone),
            };

            if (dateTimeTest != null)
            {
                // Both times go through ToStatsEngineTestTimeString, so a missing value is sent as
                // "UNKNOWN" rather than omitted; the UtcTime entry takes the test's LocalTime
                // value as it stands.
                deviceInformation.Add(MakeDeviceInfo(DeviceInfoType.StatsEngineTime, ToStatsEngineTestTimeString(dateTimeTest.StatsEngineTime)));
                deviceInformation.Add(MakeDeviceInfo(DeviceInfoType.UtcTime, ToStatsEngineTestTimeString(dateTimeTest.LocalTime)));
            }

            // ApplicationVersion is null when Version is null. Environment accepts only Production
            // or Test and throws for any other value. Statisticians and Tests keep their input
            // order.
            return new TestSuite
            {
                MatchId = matchId,
                LeagueId = leagueId,
                ApplicationName = applicationInformation.ApplicationDisplayName,
                ApplicationVersion = applicationInformation.Version?.ToString(),
                Environment = Translate(applicationInformation.ApplicationEnvironment),
                Statisticians = statisticians.Select(Translate).ToArray(),
                Tests = tests.Select(Translate).ToArray(),
                DeviceInformation = deviceInformation.ToArray()
            };
        }

        /// <summary>
        /// Formats with a 24-hour clock and no DateTimeKind conversion, so 2:05:09 PM ends in
        /// "14:05:09"; null gives "UNKNOWN".
        /// </summary>
        private static string ToStatsEngineTestTimeString(DateTime? dateTime) 
            => dateTime == null ? "UNKNOWN" : dateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
