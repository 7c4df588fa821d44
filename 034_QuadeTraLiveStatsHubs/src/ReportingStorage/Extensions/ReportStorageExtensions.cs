/*
 * Converts reporting storage service models into the hub's serializable models. A state event
 * becomes a ReportStorageState whose status goes through the enum mapping, and an upload progress
 * event is copied field for field.
 */
using System;
using ReportStorageEventArgs = QuadeTra.LiveStats.ReportingStorage.Models.ReportStorageStateEventArgs;
using HubReportStorageState = QuadeTra.LiveStats.Hubs.ReportingStorage.Models.ReportStorageState;
using ReportStorageStatus = QuadeTra.LiveStats.ReportingStorage.Models.ReportStorageStatus;
using HubReportStorageStatus = QuadeTra.LiveStats.Hubs.ReportingStorage.Models.ReportStorageStatus;
using ReportUploadProgressEventArgs = QuadeTra.LiveStats.ReportingStorage.Models.ReportUploadProgressEventArgs;
using HubReportUploadProgress = QuadeTra.LiveStats.Hubs.ReportingStorage.Models.ReportUploadProgress;


namespace QuadeTra.LiveStats.Hubs.ReportingStorage.Extensions;

public static class ReportStorageExtensions
{
	/// <summary>
	/// Returns a whole hub state object; Status goes through the enum overload below, so an
	/// unmapped status throws here too.
	/// </summary>
	public static HubReportStorageState ToHubsReportStorageStatus(this ReportStorageEventArgs @event)
	{
		return new HubReportStorageState { FixtureId = @event.FixtureId, Status = @event.Status.ToHubsReportStorageStatus(), Message = @event.Message };
	}

	public static HubReportStorageStatus ToHubsReportStorageStatus(this ReportStorageStatus status)
	{
		// ReportExists is the only member that changes name, becoming Duplicate. Any value outside
		// these six, such as a cast integer, throws ArgumentOutOfRangeException, so a new service
		// status needs a case added here.
		return status switch
		{
			ReportStorageStatus.NotStarted => HubReportStorageStatus.NotStarted,
			ReportStorageStatus.InProgress => HubReportStorageStatus.InProgress,
			ReportStorageStatus.Completed => HubReportStorageStatus.Completed,
			ReportStorageStatus.Canceled => HubReportStorageStatus.Canceled,
			ReportStorageStatus.Failed => HubReportStorageStatus.Failed,
			ReportStorageStatus.ReportExists => HubReportStorageStatus.Duplicate,
			_ => throw new ArgumentOutOfRangeException(nameof(status), status, null),
		};
	}

	/// <summary>
	/// Values are copied as given; UploadedPercentage is not recomputed from TotalSize and
	/// UploadedSize.
	/// </summary>
	public static HubReportUploadProgress ToHubsReportUploadProgress(this ReportUploadProgressEventArgs @event)
	{
		return new HubReportUploadProgress
		{
			FixtureId = @event.FixtureId,
			TotalSize = @event.TotalSize,
			UploadedSize = @event.UploadedSize,
			UploadedPercentage = @event.UploadedPercentage,
		};
	}
}
