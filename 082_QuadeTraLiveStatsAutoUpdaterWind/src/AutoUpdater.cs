/*
 * Runs one update check for the running application: it shows a checking view, asks the update
 * service for the latest release and compares that version with the running one. When they differ,
 * the user is asked whether to update. A declined mandatory update, or a declined cleardown update
 * past its force date, shuts the application down. An accepted update starts the external updater
 * process and then shuts the application down.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client
{
    public class AutoUpdater : IAutoUpdater
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<AutoUpdater>();

        private readonly ApplicationDetails applicationDetails;
        private readonly IAutoUpdaterService autoUpdaterService;
        private readonly IViewLauncher viewLauncher;
        private readonly IAutoUpdaterProcessLauncher autoUpdaterProcessLauncher;
        private readonly IApplicationShutdownWrapper applicationShutdownWrapper;

        public AutoUpdater(
            ApplicationDetails applicationDetails,
            IAutoUpdaterService autoUpdaterService, IViewLauncher viewLauncher,
            IAutoUpdaterProcessLauncher autoUpdaterProcessLauncher, IApplicationShutdownWrapper applicationShutdownWrapper)
        {
            this.autoUpdaterService = autoUpdaterService;
            this.viewLauncher = viewLauncher;
            this.autoUpdaterProcessLauncher = autoUpdaterProcessLauncher;
            this.applicationShutdownWrapper = applicationShutdownWrapper;
            this.applicationDetails = applicationDetails;
        }

        public async Task CheckAndUpdate()
        {
            // The returned delegate is the only way to dismiss the checking view, so each path out
            // of the try below calls it once, before any further dialog is shown.
            var closeCheckingForUpdatesViewHandle = viewLauncher.ShowCheckingForUpdates(applicationDetails);
            VersionDetails availableVersionDetails;
            try
            {
                Logger.Info("Calling auto updater service to see if there is a new version available. {0}", applicationDetails);

                availableVersionDetails = await autoUpdaterService.GetLatestVersion();

                closeCheckingForUpdatesViewHandle();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Failed to contact application updater service");
                closeCheckingForUpdatesViewHandle();
                viewLauncher.ShowUpdateCheckFailedDialog(applicationDetails);
                return;
            }

             var runningApplicationVersion = applicationDetails.Version;
             var availableVersion = availableVersionDetails.Version;
            // If the available version from the updates service is return with a -1 for revision number, we are treating it as 0
            if (availableVersion.Revision == -1)
                availableVersion = new System.Version(availableVersion.Major, availableVersion.Minor, availableVersion.Build, 0);
             // Only equality is tested, so any difference, newer or older, goes on to the update
             // dialog.
             if (runningApplicationVersion == availableVersion)
             {
                Logger.Info("Version match, nothing to update. Version: {0}", runningApplicationVersion);
                return;
              }

              // A true result leads to the updater being launched; false is handled by the refusal
              // checks below, in order.
              bool userChoseToUpdate = viewLauncher.ShowUpdateRequiedDialog(applicationDetails, availableVersionDetails);
              if (availableVersionDetails.IsMandatory && !userChoseToUpdate)
              {
                  Logger.Notice("User chose not to do a mandatory update, shutting down application");
                  applicationShutdownWrapper.Shutdown();
                  return;
              }
              if (!userChoseToUpdate && availableVersionDetails.IsDataCleardownRequired)
              {
                 // user has chosen to defer update
                 // but this update requires a data cleardown
                 // is the data cleardown date current?
                 var now = System.DateTime.UtcNow;
                 // Both conditions are needed: with no ForceUpdateAfter the deferral is allowed.
                 // The date is compared against UTC now, so it is read as a UTC time.
                 if (availableVersionDetails.ForceUpdateAfter.HasValue && now > availableVersionDetails.ForceUpdateAfter.Value)
                 {
                     Logger.Notice("Update has passed required force update date but user has somehow chosen to defer it");
                     applicationShutdownWrapper.Shutdown();
                     return;
                 }
              }
              // This is reached by a refusal that is neither mandatory nor past a cleardown force
              // date, and the app keeps running on its current version.
              if(!userChoseToUpdate)
              {
                  Logger.Info("Update available but user chosen to defer. Version: {0}, Available Version: {1}", runningApplicationVersion, availableVersion);
                  return;
              }


              // The updater starts before Shutdown. If StartProcess throws, Shutdown is skipped,
              // so the app stays open and shows the error instead.
              try
              {
                  autoUpdaterProcessLauncher.StartProcess(applicationDetails, availableVersionDetails);
                  applicationShutdownWrapper.Shutdown();
              }
              catch(System.Exception ex)
              {
                  viewLauncher.ShowUpdaterProcessStartFailedView(applicationDetails, ex.Message);
                  return;
              }
        }
    }
}
