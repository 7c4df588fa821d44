/*
 * Flags the delete service reads: whether deletion is restricted, whether restricted games need
 * the remote check, and whether two optional stores are cleared.
 */
namespace QuadeTra.LiveStats.GameLifecycle.Services.Settings;

public sealed record GameDeleteSettings
{
    public required bool IsRestricted { get; init; }

    public required bool IsRemoteDataStoreCheckRequired { get; init; }

    public required bool IsReportStorePublishStatusRepositoryEnabled { get; init; }

    public required bool IsRefereeSignOffRepositoryEnabled { get; init; }
}
