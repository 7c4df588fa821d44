/*
 * Upload settings record that adds a size limit in megabytes and application, sport and league
 * values to the base storage settings.
 */
namespace QuadeTra.LiveStats.ReportingStorage.Settings;

public sealed record ReportsUploadSettings : ReportsStorageSettings
{
    public required int MaxUploadSizeInMegabytes { get; init; }
    
    public required int ApplicationId { get; init; }

    public required int SportId { get; init; }

    public required string League { get; init; }
}
