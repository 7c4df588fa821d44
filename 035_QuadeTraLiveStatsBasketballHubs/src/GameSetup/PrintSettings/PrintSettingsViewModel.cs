/*
 * Serializes a fixture's print and report settings: copies, printer and per-printer options,
 * duplex, resolution, language, box-score type, header and footer images, name format, quick-print
 * settings and a conference-record flag. FromFixtureSettings is the only way shown to build one.
 * It copies the always-present report fields first, then the default print block and the
 * quick-print block only when each exists. Finally it makes sure PrintersOptions is never null,
 * building a single-entry list from the default printer when no options list was supplied.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.PrintSettings
{
    [DataContract]
    public sealed class PrintSettingsViewModel
    {
        [DataMember(IsRequired = true, Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; }
        [DataMember(IsRequired = false, Name = "printerName")]
        public string PrinterName { get; set; }
        [DataMember(IsRequired = false, Name = "printersOptions")]
        public PrinterOptionsViewModel[] PrintersOptions { get; set; }
        [DataMember(IsRequired = true, Name = "twoSided")]
        public bool TwoSided { get; set; }
        [DataMember(IsRequired = false, Name = "resolutionDpi")]
        public int? ResolutionDpi { get; set; }
        [DataMember(IsRequired = false, Name = "language")]
        public LanguageDto? Language { get; set; }
        [DataMember(IsRequired = true, Name = "defaultBoxScoreType")]
        public BoxScoreType DefaultBoxScoreType { get; set; }
        [DataMember(IsRequired = false, Name = "reportHeader")]
        public ImageInfo ReportHeader { get; set; }
        [DataMember(IsRequired = false, Name = "reportFooter")]
        public ImageInfo ReportFooter { get; set; }
        [DataMember(IsRequired = true, Name = "namesFormat")]
        public NamesFormat NamesFormat { get; set; }
        [DataMember(IsRequired = false, Name = "quickPrintSettings")]
        public QuickPrintSettingsViewModel QuickPrintSettings { get; set; }
        [DataMember(Name = "includeConferenceRecord")]
        public bool IncludeConferenceRecord { get; set; }

        /// <summary>
        /// When DefaultPrintSettings is null, the copy count stays 0, TwoSided stays false and the
        /// other printer fields stay null. IncludeConferenceRecord is never set here, so it is
        /// always false on the result.
        /// </summary>
        internal static PrintSettingsViewModel FromFixtureSettings(FixturePrintAndReportSettings settings)
        {
            var viewModel = new PrintSettingsViewModel
            {
                DefaultBoxScoreType = settings.DefaultBoxScoreType,
                ReportHeader = settings.ReportHeader,
                ReportFooter = settings.ReportFooter,
                NamesFormat = settings.NamesFormat
            };

            if (settings.DefaultPrintSettings != null)
            {
                viewModel.PrinterName = settings.DefaultPrintSettings.PrinterName;
                viewModel.NumberOfCopies = settings.DefaultPrintSettings.NumberOfCopies;
                // The null-conditional operator leaves PrintersOptions null when the source has no
                // options list, and the fallback below relies on that. An empty source array gives
                // an empty array, which blocks the fallback.
                viewModel.PrintersOptions = settings.DefaultPrintSettings.PrintersOptions?.Select(p => new PrinterOptionsViewModel
                {
                    NumberOfCopies = p.NumberOfCopies,
                    PrinterName = p.PrinterName
                }).ToArray();
                viewModel.TwoSided = settings.DefaultPrintSettings.TwoSided;
                viewModel.ResolutionDpi = settings.DefaultPrintSettings.ResolutionDpi;
                viewModel.Language = settings.DefaultPrintSettings.Language;
            }

            // QuickPrintSettings stays null when the fixture has none.
            if (settings.QuickPrintSettings != null)
            {
                viewModel.QuickPrintSettings = new QuickPrintSettingsViewModel
                {
                    HotKey = settings.QuickPrintSettings.HotKey,
                    ReportType = settings.QuickPrintSettings.ReportType
                };
            }

            // Applies only when no options list came through and a default printer is named. For
            // example, a default printer with 2 copies becomes one option with that name and 2
            // copies. The null-conditional operator also covers a missing DefaultPrintSettings.
            if (viewModel.PrintersOptions == null && !string.IsNullOrEmpty(settings.DefaultPrintSettings?.PrinterName))
            {
                viewModel.PrintersOptions = new PrinterOptionsViewModel[] { new PrinterOptionsViewModel {
                    NumberOfCopies = settings.DefaultPrintSettings.NumberOfCopies,
                    PrinterName = settings.DefaultPrintSettings.PrinterName
                } };
            }

            // Guarantees callers a non-null array, which is empty when there is neither an options
            // list nor a named default printer.
            viewModel.PrintersOptions = viewModel.PrintersOptions ?? Array.Empty<PrinterOptionsViewModel>();
            return viewModel;
        }
    }
}
