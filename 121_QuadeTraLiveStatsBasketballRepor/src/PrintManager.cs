/*
 * Keeps per-fixture print and report settings in an in-memory cache backed by a settings
 * repository, and sends PDF bytes to one or more printers. Reads try the cache first and then the
 * repository, whose result fills the cache; writes go to the repository and then replace the cache
 * entry. When a fixture has nothing stored, several methods start from defaults built from the
 * default game ruleset and the default image provider. Saving, loading and image changes are
 * announced through events whose handler exceptions are logged and swallowed. Each printer in a
 * settings object is printed on its own background task, so printing returns before the jobs
 * finish.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.ScoreCalculation;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.Logging;
using RazorLight;
using ReportType = QuadeTra.LiveStats.Basketball.DataContracts.Printing.ReportType;
using PrintSettings = QuadeTra.LiveStats.Basketball.DataContracts.Printing.PrintSettings;
using ImageInfo = QuadeTra.LiveStats.Basketball.DataContracts.Printing.ImageInfo;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public class PrintManager : IPrintManager, IPrintSettingsProvider, IPrinterSettings
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(PrintManager));

        private readonly IReportsSettingsRepository _printSettingsRepository;
        private readonly IReportingDefaultImageProvider _reportingDefaultImageProvider;
        private readonly IGameRulesetProvider _gameRulesetProvider;
        private readonly IPdfPrinter _pdfPrinter;
        /// <summary>
        /// Settings per fixture id, filled on repository reads and on every store, and emptied for
        /// a fixture only by RemoveFixtureSettings.
        /// </summary>
        private readonly ConcurrentDictionary<string, FixturePrintAndReportSettings> _fixturePrintSettingsDictionary;
        /// <summary>
        /// Applies to every print job whatever PrintSettings are used, and is read when each
        /// background print task runs, not when printing is requested.
        /// </summary>
        public bool Landscape { get; set; }
        public event EventHandler<PrintSettingsChangedEventArgs> PrintSettingsSaved;
        public event EventHandler<PrintSettingsChangedEventArgs> PrintSettingsLoaded;
        public event EventHandler<ImageChangedEventArgs> ImageChanged;

        public PrintManager(IReportsSettingsRepository printSettingsRepository, IPdfPrinter pdfPrinter, IReportingDefaultImageProvider reportingDefaultImageProvider, IGameRulesetProvider gameRulesetProvider)
        {
            _printSettingsRepository = printSettingsRepository;
            _pdfPrinter = pdfPrinter;
            _reportingDefaultImageProvider = reportingDefaultImageProvider;
            _gameRulesetProvider = gameRulesetProvider;
            _fixturePrintSettingsDictionary = new ConcurrentDictionary<string, FixturePrintAndReportSettings>();
        }

        /// <summary>
        /// Returns null when neither cache nor repository has settings; no defaults are created
        /// here.
        /// </summary>
        public PrintSettingsData GetPrintSettingsData(string fixtureId)
        {
            var storedPrintSettings = GetStoredPrintSettings(fixtureId);

            return storedPrintSettings == null ? null : ConstructPrintSettingsData(storedPrintSettings);
        }

        public ImageInfo GetReportHeader(string fixtureId)
        {
            var settings = GetStoredPrintSettings(fixtureId);

            return settings?.ReportHeader;
        }

        public ImageInfo GetReportFooter(string fixtureId)
        {
            var settings = GetStoredPrintSettings(fixtureId);

            return settings?.ReportFooter;
        }

        /// <summary>
        /// Persists and caches before raising PrintSettingsSaved. With updateOnlineImages,
        /// ImageChanged fires for the footer and then the header, even when an image is null.
        /// </summary>
        public void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings, bool updateOnlineImages = false)
        {
            StoreSettings(fixtureId, settings);
            RaisePrintSettingsSaved(fixtureId, settings);

            if (updateOnlineImages)
            {
                RaiseImageChanged(fixtureId, "ReportFooter", settings.ReportFooter);
                RaiseImageChanged(fixtureId, "ReportHeader", settings.ReportHeader);
            }
        }

        /// <summary>
        /// With nothing stored, full default settings are created, so applying only a header also
        /// persists the default copies, quick-print report and box score type. Image events are
        /// always raised.
        /// </summary>
        public void ApplyHeader(string fixtureId, ImageInfo header)
        {
            var settings = GetStoredPrintSettings(fixtureId) ?? GetDefaultPrintSettings();
            settings.ReportHeader = header;

            ApplySettings(fixtureId, settings, true);
        }

        public void ApplyFooter(string fixtureId, ImageInfo footer)
        {
            var settings = GetStoredPrintSettings(fixtureId) ?? GetDefaultPrintSettings();
            settings.ReportFooter = footer;

            ApplySettings(fixtureId, settings, true);
        }

        public void QuickPrintPdf(string fixtureId, byte[] pdfBytes)
        {
            PrintPdf(pdfBytes, ConstructQuickPrintSettings(fixtureId));
        }

        /// <summary>
        /// Uses the fixture's DefaultPrintSettings; if the fixture has none, the private PrintPdf
        /// receives null and throws ArgumentException.
        /// </summary>
        public void PrintPdf(string fixtureId, byte[] pdfBytes)
        {
            var settings = GetDefaultPrintSettings(fixtureId);
            PrintPdf(pdfBytes, settings);
        }

        /// <summary>
        /// One-off settings with a single printer entry; language and resolution are left unset and
        /// nothing is stored.
        /// </summary>
        public void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided)
        {
            var settings = new PrintSettings
            {
                PrinterName = printerName,
                PrintersOptions = new[]
                {
                    new PrinterOptions(printerName, numberOfCopies)
                },
                NumberOfCopies = numberOfCopies,
                TwoSided = twoSided
            };

            PrintPdf(pdfBytes, settings);
        }

        /// <summary>
        /// Null when the fixture has no stored settings or no default print settings.
        /// </summary>
        public LanguageDto? GetFixturePrintLanguage(string fixtureId)
        {
            return GetDefaultPrintSettings(fixtureId)?.Language;
        }

        public PrintSettings GetDefaultPrintSettings(string fixtureId)
        {
            return GetPrintSettings(fixtureId)?.DefaultPrintSettings;
        }

        /// <summary>
        /// Unlike GetStoredPrintSettings, raises PrintSettingsLoaded on a cache hit as well as on a
        /// repository load; returns null without raising anything when nothing is stored.
        /// </summary>
        public FixturePrintAndReportSettings GetPrintSettings(string fixtureId)
        {
            if (_fixturePrintSettingsDictionary.TryGetValue(fixtureId, out var print))
            {
                RaisePrintSettingsLoaded(fixtureId, print);
                return print;
            }

            // if still not exists, get from settings repository
            var printSettingsDb = _printSettingsRepository.Get(fixtureId);
            if (printSettingsDb != null)
            {
                print = RepositoryTranslator.Translate(printSettingsDb);
                _fixturePrintSettingsDictionary[fixtureId] = print;
                RaisePrintSettingsLoaded(fixtureId, print);
            }

            return print;
        }

        /// <summary>
        /// Clears both the cache and the repository entry, so later reads return null until
        /// settings are stored again.
        /// </summary>
        public void RemoveFixtureSettings(string fixtureId)
        {
            _fixturePrintSettingsDictionary.TryRemove(fixtureId, out _);
            _printSettingsRepository.Delete(fixtureId);
        }

        /// <summary>
        /// Copies only the four general fields, so an existing header and footer image are kept; no
        /// event is raised, unlike ApplySettings.
        /// </summary>
        public void ImportPrintSettings(string fixtureId, PrintSettingsData settings)
        {
            var existing_settings = GetStoredPrintSettings(fixtureId);
            if (existing_settings == null)
            {
                existing_settings = new FixturePrintAndReportSettings
                {
                    DefaultBoxScoreType = settings.DefaultBoxScoreType,
                    DefaultPrintSettings = settings.DefaultPrintSettings,
                    NamesFormat = settings.NamesFormat,
                    QuickPrintSettings = settings.QuickPrintSettings,
                };
            }
            else
            {
                existing_settings.DefaultBoxScoreType = settings.DefaultBoxScoreType;
                existing_settings.DefaultPrintSettings = settings.DefaultPrintSettings;
                existing_settings.NamesFormat = settings.NamesFormat;
                existing_settings.QuickPrintSettings = settings.QuickPrintSettings;
            }

            StoreSettings(fixtureId, existing_settings);
        }

        /// <summary>
        /// A null image is ignored rather than clearing the stored header, and no event is raised.
        /// </summary>
        public void ImportHeaderImage(string fixtureId, ImageInfo image)
        {
            if (image == null)
            {
                return;
            }

            var settings = GetStoredPrintSettings(fixtureId) ?? GetDefaultPrintSettings();
            settings.ReportHeader = image;

            StoreSettings(fixtureId, settings);
        }

        /// <summary>
        /// Same as ImportHeaderImage for the footer.
        /// </summary>
        public void ImportFooterImage(string fixtureId, ImageInfo image)
        {
            if (image == null)
            {
                return;
            }

            var settings = GetStoredPrintSettings(fixtureId) ?? GetDefaultPrintSettings();
            settings.ReportFooter = image;

            StoreSettings(fixtureId, settings);
        }

        /// <summary>
        /// Builds settings from the default ruleset, not a fixture's: two copies, quick-print
        /// report type and box score type from the ruleset report configuration, the default header
        /// logo, and a footer logo only when the ruleset enables report footers.
        /// </summary>
        public FixturePrintAndReportSettings GetDefaultPrintSettings()
        {
            var ruleset = _gameRulesetProvider.GetDefaultGameRuleset();

            var defaultReportHeader = _reportingDefaultImageProvider.GetHeaderLogo();
            var defaultReportFooter = ruleset.Setup.Configuration.IsReportFooterEnabled ? _reportingDefaultImageProvider.GetFooterLogo() : null;

            var settings = new FixturePrintAndReportSettings
            {
                DefaultPrintSettings = new PrintSettings
                {
                    NumberOfCopies = 2 // two copies by default.
                },
                QuickPrintSettings = new ReportQuickPrintSettings
                {
                    ReportType = ruleset.Report.Configuration.QuickPrintReport.ToEventReportType()
                },
                DefaultBoxScoreType = ruleset.Report.Configuration.BoxScore.DefaultBoxScoreReport.ToBoxScoreType()
            };

            // The provider's images are copied into new ImageInfo objects from their Base64 text
            // and format.
            if (defaultReportHeader != null)
            {
                settings.ReportHeader = new ImageInfo(defaultReportHeader.Base64, defaultReportHeader.Format);
            }

            if (defaultReportFooter != null)
            {
                settings.ReportFooter = new ImageInfo(defaultReportFooter.Base64, defaultReportFooter.Format);
            }

            return settings;
        }

        /// <summary>
        /// Repository first, then cache; if Store throws, the cache keeps its previous value.
        /// </summary>
        private void StoreSettings(string fixtureId, FixturePrintAndReportSettings settings)
        {
            _printSettingsRepository.Store(RepositoryTranslator.Translate(fixtureId, settings));
            _fixturePrintSettingsDictionary[fixtureId] = settings;
        }

        /// <summary>
        /// The same two-level lookup as GetPrintSettings but without raising PrintSettingsLoaded,
        /// for the internal read-modify-write paths.
        /// </summary>
        private FixturePrintAndReportSettings GetStoredPrintSettings(string fixtureId)
        {
            if (_fixturePrintSettingsDictionary.TryGetValue(fixtureId, out var print))
            {
                return print;
            }

            // if still not exists, get from settings repository
            var printSettingsDb = _printSettingsRepository.Get(fixtureId);
            if (printSettingsDb == null)
            {
                // print is still null from the failed TryGetValue, so this returns null.
                return print;
            }

            print = RepositoryTranslator.Translate(printSettingsDb);
            _fixturePrintSettingsDictionary[fixtureId] = print;

            return print;
        }

        /// <summary>
        /// Rejects null settings or an empty printer list before any task starts. Each printer then
        /// runs on its own fire-and-forget task, so exceptions thrown while printing do not reach
        /// the caller.
        /// </summary>
        private void PrintPdf(byte[] pdfBytes, PrintSettings settings)
        {
            if (settings?.PrintersOptions == null || settings.PrintersOptions.Length == 0)
            {
                throw new ArgumentException(Properties.Resources.DefaultPrinterIsNotSelected);
            }

            foreach (var printerOptions in settings.PrintersOptions)
            {
                Task.Run(() =>
                {
                    Print(pdfBytes, printerOptions, settings);
                });
            }
        }

        /// <summary>
        /// Copies come from the per-printer options, not settings.NumberOfCopies; e.g. settings
        /// with two copies and a printer entry of one copy print one copy there. Paper kind comes
        /// from the default ruleset.
        /// </summary>
        private void Print(byte[] pdfBytes, PrinterOptions printerOptions, PrintSettings settings)
        {
            var rulesetPaperKind = _gameRulesetProvider.GetDefaultGameRuleset().Report.Configuration.PaperKind;
            var reportPrintSettings = new QuadeTra.LiveStats.Reporting.PrintSettings(printerOptions.PrinterName,
                            printerOptions.NumberOfCopies,
                            settings.TwoSided,
                            settings.ResolutionDpi,
                            Landscape,
                            rulesetPaperKind.ToReportPaperKind());

            _pdfPrinter.PrintPdf(pdfBytes, reportPrintSettings);
        }

        /// <summary>
        /// Quick Print always gets the settings from the stored fixture settings
        /// </summary>
        /// <returns>Constructed Quick Print Settings</returns>
        private PrintSettings ConstructQuickPrintSettings(string fixtureId)
        {
            // Without quick-print settings the default settings object itself is returned;
            // otherwise a new object shares its printers, language, resolution and two-sided flag,
            // while copies and printer name stay unset.
            var print = GetPrintSettings(fixtureId);
            return print.QuickPrintSettings == null ? 
                print.DefaultPrintSettings : 
                new PrintSettings
                {
                    Language = print.DefaultPrintSettings.Language,
                    PrintersOptions = print.DefaultPrintSettings.PrintersOptions,
                    ResolutionDpi = print.DefaultPrintSettings.ResolutionDpi,
                    TwoSided = print.DefaultPrintSettings.TwoSided
                };
        }

        /// <summary>
        /// A projection that leaves out the header and footer images.
        /// </summary>
        private static PrintSettingsData ConstructPrintSettingsData(FixturePrintAndReportSettings settings)
        {
            return new PrintSettingsData
            {
                DefaultBoxScoreType = settings.DefaultBoxScoreType,
                NamesFormat = settings.NamesFormat,
                QuickPrintSettings = settings.QuickPrintSettings,
                DefaultPrintSettings = settings.DefaultPrintSettings
            };
        }

        /// <summary>
        /// Handler exceptions are logged and swallowed, so a failing subscriber cannot undo or
        /// abort a save that has already happened.
        /// </summary>
        private void RaisePrintSettingsSaved(string fixtureId, FixturePrintAndReportSettings settings)
        {
            try
            {
                PrintSettingsSaved?.Invoke(this, new PrintSettingsChangedEventArgs(fixtureId, ConstructPrintSettingsData(settings)));
            }
            catch (Exception e)
            {
                _logger.Error("Error when handling $PrintSettingsSaved", e);
            }
        }

        /// <summary>
        /// Handler exceptions are logged and swallowed in the same way as for the saved event.
        /// </summary>
        private void RaisePrintSettingsLoaded(string fixtureId, FixturePrintAndReportSettings settings)
        {
            try
            {
                PrintSettingsLoaded?.Invoke(this, new PrintSettingsChangedEventArgs(fixtureId, ConstructPrintSettingsData(settings)));
            }
            catch (Exception e)
            {
                _logger.Error("Error when handling $PrintSettingsSaved", e);
            }
        }

        /// <summary>
        /// imageId is the settings member name passed by ApplySettings, either "ReportHeader" or
        /// "ReportFooter"; the last event argument is always null here.
        /// </summary>
        private void RaiseImageChanged(string fixture, string imageId, ImageInfo image)
        {
            try
            {
                ImageChanged?.Invoke(this, new ImageChangedEventArgs(fixture, imageId, image, null));
            }
            catch (Exception e)
            {
                _logger.Error("Error when handling $RaiseImageChanged", e);
            }
        }
    }
}
