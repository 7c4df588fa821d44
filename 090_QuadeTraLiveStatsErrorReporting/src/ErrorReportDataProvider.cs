/*
 * Collects error-report data for a fixture and writes it, together with a full copy of the
 * application data directory, into a timestamped folder. GetErrorReportData merges settings, the
 * fixture's local game and the active license into one ErrorReportData. CreateErrorReportDirectory
 * makes the folder by copying the data directory into it, and PutErrorReportDataToDirectory then
 * adds the JSON report, the screenshot and the prematch setup. That order matters, because the
 * writes fail if the folder does not exist yet. DeleteErrorReportDirectory removes the shared base
 * directory and every report folder beneath it.
 */
using System.Linq;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;
using QuadeTra.LiveStats.ErrorReporting.Settings;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using StatisticianData = QuadeTra.LiveStats.ErrorReporting.DataContracts.StatisticianData;

namespace QuadeTra.LiveStats.ErrorReporting;

/// <inheritdoc />
public sealed class ErrorReportDataProvider : IErrorReportDataProvider
{
    /// <summary>
    /// Type names are never written and null properties are dropped, so a missing license or
    /// schedule simply does not appear in ErrorReport.json; indentation keeps the file readable by
    /// hand.
    /// </summary>
    private static readonly JsonSerializerSettings _jsonSettings = new()
    {
        TypeNameHandling = TypeNameHandling.None,
        NullValueHandling = NullValueHandling.Ignore,
        Formatting = Formatting.Indented
    };

    private readonly IOptions<ErrorReportsSettings> _options;
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IActiveLicenseProvider _activeLicenseProvider;

    private readonly string _errorReportBaseDir;

    public ErrorReportDataProvider(
        IOptions<ErrorReportsSettings> options,
        ILocalGameRepository localGameRepository,
        IActiveLicenseProvider activeLicenseProvider)
    {
        _options = options;
        _localGameRepository = localGameRepository;
        _activeLicenseProvider = activeLicenseProvider;

        var appDataDir = new DirectoryInfo(_options.Value.ApplicationDataDirectory);

        // The base directory sits beside the data directory, so a data directory "X\App" gives
        // "X\App.ErrorReport". Keeping it outside stops CopyDirectory from copying earlier reports
        // into each new one. A directory with no parent falls back to its own full name.
        _errorReportBaseDir = Path.Combine(appDataDir.Parent?.FullName ?? appDataDir.FullName, $"{appDataDir.Name}.ErrorReport");
    }

    /// <inheritdoc />
    public ErrorReportData GetErrorReportData(string fixtureId, string userMessage, ImageInfo screenshot, string email)
    {
        var fixtureData = GetFixtureData(fixtureId);
        var license = GetLicense();

        return new ErrorReportData
        {
            UserEmail = email,
            UserErrorText = userMessage,
            SubmittedInGame = !string.IsNullOrEmpty(fixtureId),
            DeviceName = _options.Value.DeviceName,
            ApplicationName = _options.Value.ApplicationName,
            FixtureData = new[] { fixtureData },
            ScreenShot = screenshot,
            VersionInfo = _options.Value.VersionInformation,
            Environment = _options.Value.Environment,
            License = license
        };
    }

    /// <inheritdoc />
    public void CreateErrorReportDirectory(out string errorReportDirectory)
    {
        // Folder names use UTC time to the second, so they are unique only per second.
        errorReportDirectory = Path.Combine(_errorReportBaseDir, $"{DateTime.UtcNow:yyyy-MM-dd_HH_mm_ss}");

        CopyDirectory(_options.Value.ApplicationDataDirectory, errorReportDirectory);
    }

    /// <inheritdoc />
    public void PutErrorReportDataToDirectory(string fixtureId, ErrorReportData data, string errorReportDirectory)
    {
        var json = JsonConvert.SerializeObject(data, _jsonSettings);

        File.WriteAllText(Path.Combine(errorReportDirectory, "ErrorReport.json"), json);

        // The PNG data-URL prefix is removed so that only the Base64 payload is decoded. Input
        // without the prefix passes through unchanged, and invalid Base64 throws a
        // FormatException.
        var screenShotData = Convert.FromBase64String(data.ScreenShot.Base64.Replace("data:image/png;base64,", string.Empty));

        File.WriteAllBytes(Path.Combine(errorReportDirectory, "ScreenShot.png"), screenShotData);

        // Prematch.json is written only when the repository knows the fixture; the report and
        // screenshot are written either way.
        var localGame = _localGameRepository.Get(fixtureId);
        if (localGame is not null)
        {
            File.WriteAllText(Path.Combine(errorReportDirectory, "Prematch.json"), localGame.SetupData);
        }
    }

    /// <inheritdoc />
    public void DeleteErrorReportDirectory()
    {
        // Recursive delete to remove subdirectories / files beneath the error report directory
        Directory.Delete(_errorReportBaseDir, true);
    }

    /// <summary>
    /// Copies the files first, then recurses depth-first into each subdirectory. A missing source
    /// throws, and FileInfo.CopyTo without overwrite throws if a target file already exists.
    /// </summary>
    private static void CopyDirectory(string sourceDir, string destinationDir, bool recursive = true)
    {
        var dir = new DirectoryInfo(sourceDir);

        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException($"Source directory not found: {dir.FullName}");
        }

        Directory.CreateDirectory(destinationDir);

        foreach (var file in dir.GetFiles())
        {
            var targetFilePath = Path.Combine(destinationDir, file.Name);

            file.CopyTo(targetFilePath);
        }

        if (!recursive)
        {
            return;
        }

        foreach (var subDir in dir.GetDirectories())
        {
            var newDestinationDir = Path.Combine(destinationDir, subDir.Name);

            CopyDirectory(subDir.FullName, newDestinationDir, true);
        }
    }

    private FixtureData GetFixtureData(string fixtureId)
    {
        var localGame = _localGameRepository.Get(fixtureId);

        // The result is an empty array when there is no game, or when the statistician container
        // or its list is null. Otherwise the id and the role are turned into strings.
        var statisticianData = localGame is null
            ? Array.Empty<StatisticianData>()
            : localGame.StatisticianData?.Statisticians?.Select(s => new StatisticianData
            {
                Identification = s.Id.ToString(),
                Name = s.Name,
                Surname = s.Surname,
                Role = s.Role.ToString()
            }).ToArray() ?? Array.Empty<StatisticianData>();

        // IsOpen is true only when a local game is found; an unknown fixture keeps only its id and
        // an empty statistician list.
        return localGame is null
            ? new FixtureData
            {
                FixtureId = fixtureId,
                StatisticianData = Array.Empty<StatisticianData>()
            }
            : new FixtureData
            {
                FixtureId = fixtureId,
                IsOpen = true,
                IsPostGameEdit = localGame.IsPostGameEdit,
                ScheduledDate = localGame.ScheduledDate,
                StatisticianData = statisticianData
            };
    }

    /// <summary>
    /// Returns null when no license is active. The serializer settings then leave License out of
    /// the JSON entirely.
    /// </summary>
    private DataContracts.License GetLicense()
    {
        var license = _activeLicenseProvider.GetActiveLicense();

        if (license is null)
        {
            return null;
        }

        var licenseOptions = license.LicenseOptions.Select(l => new LicenseOption
        {
            Name = l.Name.ToString(),
            Value = l.Value
        }).ToArray();

        return new DataContracts.License
        {
            Name = license.Name,
            Sport = license.Sport,
            Product = license.Product,
            ExpiryDate = license.ExpiryDate,
            GenerationDate = license.GenerationDate,
            LicenseOptions = licenseOptions
        };
    }
}
