/*
 * Names the SQLite database, gives its optional password, and switches each table on or off for
 * when the repository first opens its connection.
 */
namespace QuadeTra.LiveStats.LocalStorage.SQLite;

/// <summary>
/// Tables for report store publish status and referee sign-off stay off unless enabled; every other
/// table defaults on.
/// </summary>
public sealed record SQLiteConfig(
    string DatabaseName,
    string DatabasePassword,
    bool LocalGameEnabled = true,
    bool ApplicationSettingsEnabled = true,
    bool InVenueFeedLicenseEnabled = true,
    bool InVenueFeedSettingsEnabled = true,
    bool LicenseEnabled = true,
    bool LiveScoreboardSettingsEnabled = true,
    bool ReportsSettingsEnabled = true,
    bool ReportSettingsEnabled = true,
    bool LiveStreamPublishStatusEnabled = true,
    bool RemotePublisherPublishStatusEnabled = true,
    bool RemoteStorePublishStatusEnabled = true,
    bool ReportStorePublishStatusEnabled = false,
    bool RefereeSignOffEnabled = false,
    bool StreamingSettingsEnabled = true,
    bool SignatureEnabled = true,
    bool DataPlatformSubscriberStatusEnabled = true);
