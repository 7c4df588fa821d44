/*
 * Holds the state both updaters share (application details, the update service, and a logger keyed
 * to AutoUpdater for either subclass) plus the policy logic they apply to a fetched version.
 * AdjustVersionPolicies folds every released version strictly between the installed and available
 * ones into the available version's cleardown, mandatory and force-date settings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.AutoUpdater.Client
{
	public abstract class AutoUpdaterBase
	{
		protected static readonly ILogger Logger = LoggerManager.GetLogger<AutoUpdater>();

		protected readonly ApplicationDetails ApplicationDetails;
		protected readonly IAutoUpdaterService AutoUpdaterService;

		protected AutoUpdaterBase(ApplicationDetails applicationDetails, IAutoUpdaterService autoUpdaterService)
		{
			AutoUpdaterService = autoUpdaterService;
			ApplicationDetails = applicationDetails;
		}

		protected async Task<VersionDetails> AdjustVersionPolicies(VersionDetails availableVersionDetails)
		{
			var intermediateReleasedVersions = (await AutoUpdaterService.GetReleasedVersions())
				.Where(v => v.Version > ApplicationDetails.Version && v.Version < availableVersionDetails.Version)
				.ToList();

			// Determine dataCleardown policy based whether any missed versions need it
			// and if the new version has been set explicitly
			var dataCleardown = availableVersionDetails.IsDataCleardownRequired ||
			                    intermediateReleasedVersions.Any(v => v.IsDataCleardownRequired);

			var mandatoryUpdate = availableVersionDetails.IsMandatory ||
			                      intermediateReleasedVersions.Any(v => v.IsMandatory);

			// Keeps the earliest ForceUpdateAfter among the available and intermediate versions;
			// the Where runs lazily, so each candidate is compared with the running minimum:
			// available null, intermediates dated T2 then T1 with T1 earlier gives T2, then T1.
			DateTime? forceUpdateAfter = availableVersionDetails.ForceUpdateAfter;
			foreach (var v in intermediateReleasedVersions.Where(v => v.ForceUpdateAfter.HasValue)
				.Where(v => !forceUpdateAfter.HasValue || v.ForceUpdateAfter.Value < forceUpdateAfter.Value))
			{
				forceUpdateAfter = v.ForceUpdateAfter;
			}

			// Determine mandatory update policy based on whether new mandatory force update date has arrived
			if (forceUpdateAfter.HasValue && DateTime.UtcNow >= forceUpdateAfter.Value)
			{
				mandatoryUpdate = true;
			}

			// A new VersionDetails is built only when a setting changed; otherwise the caller gets
			// back the very instance it passed in.
			if (availableVersionDetails.IsDataCleardownRequired != dataCleardown ||
			    availableVersionDetails.IsMandatory != mandatoryUpdate ||
			    availableVersionDetails.ForceUpdateAfter != forceUpdateAfter)
			{
				availableVersionDetails = new VersionDetails(
					availableVersionDetails.Version,
					dataCleardown,
					mandatoryUpdate,
					availableVersionDetails.PackageSizeBytes,
					availableVersionDetails.PackageDownloadUrl,
					availableVersionDetails.ReleaseVersion,
					forceUpdateAfter,
					availableVersionDetails.UpdaterMinVersion,
					availableVersionDetails.UpdaterMaxVersion
				);
			}

			return availableVersionDetails;
		}

		/// <summary>
		/// Version equality checks Build and Revision too, so 1.2 (Build and Revision -1) does not
		/// equal 1.2.0.0.
		/// </summary>
		protected bool IsCurrentVersion(Version version)
		{
			// Compare all four parts
			return ApplicationDetails.Version == version;
		}
	}
}
