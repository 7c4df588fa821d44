/*
 * Provides the shared runner location and version check for runner bootstrappers. The runner lives
 * under the local application data folder in QuadeTra\LiveStats.AutoUpdater. Its installed version
 * is read from the executable's assembly metadata, and the directory can be created or emptied
 * before a fresh install. Derived classes supply the two BootstrapRunner overloads.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services
{
    public abstract class RunnerBootstrapperBase : IRunnerBootstrapper
    {
        protected static readonly Logging.ILogger Logger = Logging.LoggerManager.GetLogger<RunnerBootstrapperBase>();
        protected const string AutoUpdaterDirectoryName = "LiveStats.AutoUpdater";

        protected readonly string RunnerExecutableName;

        /// <summary>
        /// Keeps the directory itself but deletes every file and subdirectory in it, so an existing
        /// folder ends up empty and a missing one is created.
        /// </summary>
        protected static void CreateOrClearDirectory(string directoryPath)
        {
            var directory = new DirectoryInfo(directoryPath);
            if (!directory.Exists)
            {
                directory.Create();
                return;
            }

            foreach (var file in directory.GetFiles())
                file.Delete();
            foreach (var subdirectory in directory.GetDirectories())
                subdirectory.Delete(recursive: true);
        }

        protected RunnerBootstrapperBase(string runnerExecutableName)
        {
            this.RunnerExecutableName = runnerExecutableName;
        }

        public abstract Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails);
        public abstract Task<string> BootstrapRunner(ApplicationDetails applicationDetails, VersionDetails availableVersionDetails, CancellationToken cancellationToken);

        /// <summary>
        /// A missing file, or one whose assembly name cannot be read, gives null. Callers treat
        /// null the same as "not installed" and download the runner.
        /// </summary>
        protected Version GetCurrentVersion()
        {
            var runnerPath = this.GetRunnerPath();
            if (!File.Exists(runnerPath))
                return null;

            try
            {
                return AssemblyName.GetAssemblyName(runnerPath).Version;
            }
            catch (Exception e)
            {
                Logger.Notice(e, "Couldn't get auto-updater runner version.");
                return null;
            }
        }

        protected string GetRunnerPath()
        {
            return Path.Combine(RunnerBootstrapperBase.GetRunnerDirectoryPath(), RunnerExecutableName);
        }

        /// <summary>
        /// The directory is fixed and per user, so every instance shares it regardless of
        /// RunnerExecutableName.
        /// </summary>
        protected static string GetRunnerDirectoryPath()
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "QuadeTra",
                AutoUpdaterDirectoryName);
        }
    }
}
