using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using QuadeTra.LiveStats.Football.Shared.Notifications;
using PaperKind = QuadeTra.LiveStats.Football.ReportingService.DataContracts.PaperKind;
using PaperKindReporting = QuadeTra.LiveStats.Reporting.PaperKind;
using PrintSettings = QuadeTra.LiveStats.Football.ReportingService.DataContracts.PrintSettings;
using QuadeTra.Logging;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;
using System.Collections.Generic;
using System.Drawing.Printing;
using ImageInfo = QuadeTra.LiveStats.Football.ReportingService.DataContracts.ImageInfo;
using QuickPrintSettings = QuadeTra.LiveStats.Football.ReportingService.DataContracts.QuickPrintSettings;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    /// <summary>
    /// Caches each fixture's settings in memory on top of the repository. Writes go to the
    /// repository first, so a failed store leaves the cache unchanged.
    /// </summary>
    public sealed class PrintManager : IPrintManager, IPrintersProvider, IPrintSettingsProvider
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<PrintManager>();
        private readonly ConcurrentDictionary<string, FixturePrintAndReportSettings> _fixturePrintSettingsDictionary;
        private readonly IReportsSettingsRepository _printSettingsRepository;

        public event EventHandler<PrintSettingsEventArgs> PrintSettingsUpdated;

        public PrintManager(IReportsSettingsRepository printSettingsRepository)
        {
            _fixturePrintSettingsDictionary = new ConcurrentDictionary<string, FixturePrintAndReportSettings>();
            _printSettingsRepository = printSettingsRepository;
        }

        public void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings)
        {
            // Persisting before updating the cache means a store failure throws before the cache
            // or subscribers see the new settings.
            _printSettingsRepository.Store(RepositoryTranslator.Translate(fixtureId, settings));
            _fixturePrintSettingsDictionary[fixtureId] = settings;

            RaisePrintSettingsUpdated(fixtureId, settings);
        }

        public void QuickPrintPdf(string fixtureId, byte[] pdfBytes)
        {
            // Quick print settings fall back to the default print settings, so null here means the
            // fixture has no settings at all.
            var printSettings = ConstructQuickPrintSettings(fixtureId);

            if (printSettings == null)
            {
                throw new ArgumentNullException(nameof(printSettings));
            }

            PrintPdf(pdfBytes, printSettings);
        }

        public void PrintPdf(string fixtureId, byte[] pdfBytes)
        {
            var fixtureSettings = GetDefaultPrintSettings(fixtureId);

            if (fixtureSettings == null)
            {
                throw new ArgumentNullException(nameof(fixtureSettings));
            }

            PrintPdf(pdfBytes, fixtureSettings);
        }

        public void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided, PaperKind paperKind)
        {
            var printSettings = new PrintSettings
            {
                PrinterName = printerName,
                NumberOfCopies = numberOfCopies,
                TwoSided = twoSided,
                PaperKind = paperKind
            };

            PrintPdf(pdfBytes, printSettings);
        }

        /// <summary>
        /// This is the single path for all print calls. It requires non-empty bytes, at least one
        /// copy and a non-blank printer name before a PdfPrinter is created.
        /// </summary>
        private static void PrintPdf(byte[] pdfBytes, PrintSettings settings)
        {
            Guard.ArgumentNotEmpty(pdfBytes, nameof(pdfBytes));
            Guard.ArgumentGreaterOrEqual(settings.NumberOfCopies, 1, nameof(settings.NumberOfCopies));

            if (string.IsNullOrWhiteSpace(settings.PrinterName))
            {
                // The exception carries a user-facing notification, so callers can show a "no
                // printer selected" error instead of a raw argument error.
                throw new ArgumentException(Resources.DefaultPrinterIsNotSelected)
                    .AddNotification(Resources.DefaultPrinterIsNotSelected, Resources.DefaultPrinterNotSelectedDetailed, NotificationType.Error);
            }

            var pdfPrinter = new PdfPrinter();
            pdfPrinter.PrintPdf(pdfBytes,
                new Reporting.PrintSettings(settings.PrinterName,
                    settings.NumberOfCopies,
                    settings.TwoSided,
                    settings.ResolutionDpi,
                    false,
                    Translate(settings.PaperKind)));
        }

        public LanguageDto? GetFixturePrintLanguage(string fixtureId)
        {
            return GetDefaultPrintSettings(fixtureId)?.Language;
        }

        public PrintSettings? GetDefaultPrintSettings(string fixtureId)
        {
            return GetPrintSettings(fixtureId)?.DefaultPrintSettings;
        }

        public FixturePrintAndReportSettings? GetPrintSettings(string fixtureId)
        {
            // Reads through the cache. On a miss the repository is queried, and only a non-null
            // translated result is cached, so unknown fixtures are retried on every call.
            if (!_fixturePrintSettingsDictionary.TryGetValue(fixtureId, out var settings)
                && (settings = RepositoryTranslator.Translate(_printSettingsRepository.Get(fixtureId))) != null)
            {
                _fixturePrintSettingsDictionary[fixtureId] = settings;
            }

            return settings;
        }

        public void RemoveFixtureSettings(string fixtureId)
        {
            // The cache entry is removed before the repository delete. If the delete throws, the
            // next read reloads the stored settings.
            _fixturePrintSettingsDictionary.TryRemove(fixtureId, out _);
            _printSettingsRepository.Delete(fixtureId);
        }

        public void ImportPrintSettings(string fixtureId, PrintSettings printSettings,
            QuickPrintSettings quickPrintSettings, ImageInfo? header, ImageInfo? footer)
        {
            // Import merges into the stored settings rather than the cached copy, so the header
            // and footer already in the repository are kept when the new ones are null.
            var currentSettings = RepositoryTranslator.Translate(_printSettingsRepository.Get(fixtureId))
                ?? new FixturePrintAndReportSettings();

            currentSettings.DefaultPrintSettings = printSettings;
            currentSettings.QuickPrintSettings = quickPrintSettings;

            SetImages(currentSettings, header, footer);
            StorePrintSettings(fixtureId, currentSettings);
        }

        public void ImportPrintImages(string fixtureId, ImageInfo? header, ImageInfo? footer)
        {
            // With neither image supplied there is nothing to change, so the repository is not
            // touched.
            if (header == null && footer == null)
            {
                return;
            }

            var currentSettings = RepositoryTranslator.Translate(_printSettingsRepository.Get(fixtureId))
                ?? new FixturePrintAndReportSettings();
            SetImages(currentSettings, header, footer);
            StorePrintSettings(fixtureId, currentSettings);
        }

        public void ImportPrintSettings(string fixtureId, PrintSettings printSettings, QuickPrintSettings quickPrintSettings)
        {
            var currentSettings = RepositoryTranslator.Translate(_printSettingsRepository.Get(fixtureId))
                ?? new FixturePrintAndReportSettings();

            currentSettings.DefaultPrintSettings = printSettings;
            currentSettings.QuickPrintSettings = quickPrintSettings;

            StorePrintSettings(fixtureId, currentSettings);
        }

        /// <summary>
        /// A null argument leaves the existing image in place, so this cannot clear an image.
        /// </summary>
        private static void SetImages(FixturePrintAndReportSettings currentSettings, ImageInfo? header, ImageInfo? footer)
        {
            if (header != null)
            {
                currentSettings.ReportHeader = header;
            }

            if (footer != null)
            {
                currentSettings.ReportFooter = footer;
            }
        }

        /// <summary>
        /// Unlike ApplySettings, this path raises no PrintSettingsUpdated event, so subscribers are
        /// not told about imported settings.
        /// </summary>
        private void StorePrintSettings(string fixtureId, FixturePrintAndReportSettings currentSettings)
        {
            _printSettingsRepository.Store(RepositoryTranslator.Translate(fixtureId, currentSettings));
            _fixturePrintSettingsDictionary[fixtureId] = currentSettings;
        }

        private PrintSettings? ConstructQuickPrintSettings(string fixtureId)
        {
            var printSettings = GetPrintSettings(fixtureId);

            if (printSettings?.QuickPrintSettings != null)
            {
                // Only the copy count comes from the quick print settings. Printer, language,
                // resolution, duplex and paper all come from the default settings.
                return new PrintSettings
                {
                    Language = printSettings.DefaultPrintSettings.Language,
                    NumberOfCopies = printSettings.QuickPrintSettings.NumberOfCopies,
                    PrinterName = printSettings.DefaultPrintSettings.PrinterName,
                    ResolutionDpi = printSettings.DefaultPrintSettings.ResolutionDpi,
                    TwoSided = printSettings.DefaultPrintSettings.TwoSided,
                    PaperKind = printSettings.DefaultPrintSettings.PaperKind
                };
            }

            return printSettings?.DefaultPrintSettings;
        }

        public string[] GetInstalledPrinters()
        {
            var result = new List<string>();

            // The installed printer names are copied into an array, so callers get a snapshot that
            // does not change if printers are added later.
            var printers = PrinterSettings.InstalledPrinters;

            foreach(string printerName in printers)
            {
                result.Add(printerName);
            }

            return result.ToArray();
        }

        private void RaisePrintSettingsUpdated(string fixtureId, FixturePrintAndReportSettings settings)
        {
            // Subscriber exceptions are logged and swallowed, so a failing handler never undoes or
            // fails a settings change that has already been stored.
            try
            {
                PrintSettingsUpdated?.Invoke(this, new PrintSettingsEventArgs(fixtureId, settings));
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error while processing {0}", nameof(RaisePrintSettingsUpdated));
            }
        }

        /// <summary>
        /// Maps the contract paper sizes onto the reporting library's sizes. Any value outside
        /// Letter and A2 to A6 throws ArgumentOutOfRangeException.
        /// </summary>
        private static PaperKindReporting Translate(PaperKind paperKind)
        {
            return paperKind switch
            {
                PaperKind.Letter => PaperKindReporting.Letter,
                PaperKind.A2 => PaperKindReporting.A2,
                PaperKind.A3 => PaperKindReporting.A3,
                PaperKind.A4 => PaperKindReporting.A4,
                PaperKind.A5 => PaperKindReporting.A5,
                PaperKind.A6 => PaperKindReporting.A6,
                _ => throw new ArgumentOutOfRangeException(nameof(paperKind), paperKind, null),
            };
        }
    }

    public sealed class Report
    {
        public ReportType Type { get; }
        public string Name { get; }
        public byte[] Bytes { get; }

        public Report(ReportType type, string name, byte[] bytes)
        {
            Type = type;
            Name = name;
            Bytes = bytes;
        }
    }

    public sealed class ReportGeneratedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public string ReportName { get; }
        public byte[] ReportBytes { get; }

        public ReportGeneratedEventArgs(string fixtureId, string reportName, byte[] reportBytes)
        {
            FixtureId = fixtureId;
            ReportName = reportName;
            ReportBytes = reportBytes;
        }
    }
}
