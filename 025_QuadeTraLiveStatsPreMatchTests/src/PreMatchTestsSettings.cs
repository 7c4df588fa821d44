/*
 * Per-test switches that can be passed to GetOrCreateTests; every fixed test defaults to on.
 */
#nullable enable

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary>
/// The two fixture-bound tests default to null settings, and each of those records has its own run
/// switch defaulting to false, so both stay off unless set.
/// </summary>
public sealed record PreMatchTestsSettings(
    bool RunPowerSourceTest = true,
    bool RunBatteryStatusTest = true,
    bool RunInVenueFeedConnectivityTest = true,
    bool RunInternetConnectivityTest = true,
    bool RunDateAndTimeTest = true,
    bool RunLiveStreamConnectivityTest = true,
    bool RunDownloadSpeedTest = true,
    bool RunUploadSpeedTest = true,
    bool RunScreenResolutionTest = true,
    bool RunFreeDiskSpaceTest = true,
    bool RunMemoryTest = true,
    bool RunOperatingSystemTest = true,
    RemoteDataHeartbeatTestSettings? RemoteDataHeartbeatTestSettings = null,
    DataPlatformTestSettings? DataPlatformTestSettings  = null
);
