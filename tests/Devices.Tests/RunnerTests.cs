/*
 * Checks the update runner in two parts: parsing the launcher's command line into installation
 * options, and running an installation. The watcher, downloader and installer are replaced by
 * small classes that record what they were given. The installation tests follow the reported steps
 * in order (waiting for the owning process, downloading, installing and cleaning up data), then
 * check the final status and whether the user data folder survived.
 */
using System.Diagnostics;
using CommandLine;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Model;
using QuadeTra.LiveStats.AutoUpdater.Windows.Runner.Service;
using Xunit;

namespace Devices.Tests;

public class RunnerTests
{
    // The arguments as 003's AutoUpdaterProcessLauncher writes them (the false flag left out).
    private static List<string> LauncherArguments() => new()
    {
        "--ProductId=LiveStats", "--ProductDisplayName=Live Stats",
        "--UpgradeCode=6f1c2a34-0000-4000-8000-000000000001", "--ApplicationDataFolder=/data/livestats",
        "--PackageDownloadUrl=https://updates.example/pkg/LiveStats.msi", "--PackageSizeBytes=1024",
        "--CurrentVersion=1.5.0", "--UpdatingToVersion=1.6.2", "--ApplicationExePath=/opt/livestats/LiveStats.exe",
        "--ApplicationProcessId=4242", "--CurrentReleaseVersion=2024.1",
    };

    [Fact]
    public void ParsesTheLauncherArguments()
    {
        var result = Parser.Default.ParseArguments<CommandLineArguments>(LauncherArguments());

        // The text values become typed options: versions, process id, package size and upgrade
        // code guid.
        var options = InstallationOptions.FromCommandLineArguments(result.Value);
        Assert.Equal(new Version(1, 6, 2), options.UpdatingToVersion);
        Assert.Equal(new Version(1, 5, 0), options.CurrentVersion);
        Assert.Equal(4242, options.ApplicationProcessId);
        Assert.Equal(1024, options.PackageSizeBytes);
        Assert.Equal(Guid.Parse("6f1c2a34-0000-4000-8000-000000000001"), options.UpgradeCode);
        Assert.Equal("https://updates.example/pkg/LiveStats.msi", options.PackageDownloadUri);
        // The clear-down flag is missing from the arguments, so it reads as false.
        Assert.False(options.IsDataClearDownRequired);
    }

    [Fact]
    public void RejectsMissingArgumentsWithUsage()
    {
        var args = LauncherArguments();
        // Removing one required option is enough to make parsing fail.
        args.RemoveAll(a => a.StartsWith("--UpdatingToVersion"));

        var result = Parser.Default.ParseArguments<CommandLineArguments>(args);

        Assert.Equal(ParserResultType.NotParsed, result.Tag);
        // The usage text built from the failed result names the missing option.
        Assert.Contains("UpdatingToVersion", CommandLineArguments.GetUsage(result));
    }

    private sealed class Watcher : IProcessorWatcher
    {
        /// <summary>
        /// Records the process id, so the test can check that the processor waited on the owning
        /// application (4242).
        /// </summary>
        public int WaitedFor;
        public Task WaitForExit(int processId, TimeSpan timeout, CancellationToken cancellationToken)
        {
            WaitedFor = processId;
            return Task.CompletedTask;
        }
    }

    private sealed class Downloader : IMsiDownloader
    {
        public event EventHandler<FileDownloadProgressChangedEventArgs> ProgressChanged;
        public string SavedTo;
        public Task DownloadAsync(string saveToFilePath, string downloadUrl, long downloadSize, CancellationToken cancellationToken)
        {
            SavedTo = saveToFilePath;
            // Writes a real file at the given path, so the test can later check that the processor
            // deleted it.
            File.WriteAllText(saveToFilePath, downloadUrl);
            // Raises one progress report at 100 percent with the full size. The test looks for a
            // Downloading update carrying that percentage.
            ProgressChanged?.Invoke(this, new FileDownloadProgressChangedEventArgs(100, downloadSize, downloadSize));
            return Task.CompletedTask;
        }
    }

    // Stands in for the Windows Installer: a process exiting with the given code.
    private sealed class Installer(int exitCode) : IMsiInstaller
    {
        public string Installed;
        public async Task<Process> InstallAsync(string msiFilePath, CancellationToken cancellationToken)
        {
            Installed = msiFilePath;
            // Runs a shell that exits with the given code, so the returned process reports it: 0
            // ends as Finished and 67 as Failed.
            var process = Process.Start("sh", $"-c \"exit {exitCode}\"");
            await process.WaitForExitAsync(cancellationToken);
            return process;
        }
    }

    [Theory]
    [InlineData(0, true, ProgressStatus.Finished)]
    [InlineData(67, false, ProgressStatus.Failed)] // the installer failed
    public async Task InstallsTheDownloadedPackage(int exitCode, bool clearDown, ProgressStatus expected)
    {
        // Each run gets its own temporary work folder, with a data subfolder used as the
        // application data folder.
        var work = Directory.CreateTempSubdirectory().FullName;
        var data = Directory.CreateDirectory(Path.Combine(work, "data")).FullName;
        var options = new InstallationOptions("LiveStats", "Live Stats", data, "/opt/app", new Version(1, 5), clearDown,
            "https://updates.example/pkg/LiveStats.msi", new Version(1, 6), 4242, 1024, Guid.Empty);
        var watcher = new Watcher();
        var downloader = new Downloader();
        var installer = new Installer(exitCode);
        var processor = new InstallationProcessor(work, options, watcher, downloader, installer, new FileSystemAccessor());
        var updates = new List<StatusUpdateEventArgs>();
        processor.StatusUpdated += (_, e) => updates.Add(e);

        await processor.RunAsync(CancellationToken.None);

        Assert.Equal(4242, watcher.WaitedFor);
        Assert.EndsWith("LiveStats.msi", downloader.SavedTo);
        Assert.Equal(downloader.SavedTo, installer.Installed);
        // The downloaded package is deleted after installing, whether the install succeeded or
        // not.
        Assert.False(File.Exists(downloader.SavedTo));
        // The data folder is removed only when clear-down was asked for: the 0/true case loses it
        // and the 67/false case keeps it.
        Assert.Equal(!clearDown, Directory.Exists(data));
        Assert.Contains(updates, u => u.Step == ProgressStep.Downloading && u.DownloadPercent == 100);
        // The distinct steps arrive in this order, and CleaningUpData is reported even when the
        // installer failed.
        Assert.Equal(
            new[] { ProgressStep.WaitingForOwnerToStop, ProgressStep.Downloading, ProgressStep.Installing, ProgressStep.CleaningUpData },
            updates.Select(u => u.Step).Distinct());
        Assert.Equal(expected, updates.Last().Status);
    }

    [Fact]
    public async Task AFailedInstallKeepsTheUserData()
    {
        var work = Directory.CreateTempSubdirectory().FullName;
        var data = Directory.CreateDirectory(Path.Combine(work, "data")).FullName;
        // Clear-down is asked for here, but the installer exits with 67, so the data must still be
        // there afterwards.
        var options = new InstallationOptions("LiveStats", "Live Stats", data, "/opt/app", new Version(1, 5), true,
            "https://updates.example/pkg/LiveStats.msi", new Version(1, 6), 4242, 1024, Guid.Empty);
        var processor = new InstallationProcessor(work, options, new Watcher(), new Downloader(), new Installer(67), new FileSystemAccessor());
        var updates = new List<StatusUpdateEventArgs>();
        processor.StatusUpdated += (_, e) => updates.Add(e);

        await processor.RunAsync(CancellationToken.None);

        Assert.True(Directory.Exists(data));
        Assert.Equal(ProgressStatus.Failed, updates.Last().Status);
    }
}
