/*
 * Converts fixture print and report settings between the DataContracts shapes and the LocalStorage
 * reports settings, in both directions, through overloaded static Translate methods. Each outer
 * Translate builds the whole object by calling the per-part overloads for header and footer
 * images, print settings, quick print settings, printer options and names format. Enums are stored
 * as their names with ToString and read back with Enum.TryParse, falling back to the enum default
 * when parsing fails. There is no shared state.
 */
using System;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
    using LocalStorage = QuadeTra.LiveStats.LocalStorage;

    public static class RepositoryTranslator
    {
        /// <summary>
        /// The printer list is taken from DefaultPrintSettings.PrintersOptions, so a null
        /// DefaultPrintSettings gives null through ?. and ends up as an empty array. The settings
        /// argument itself must be non-null.
        /// </summary>
        public static LocalStorage.ReportsSettings.ReportsSettings Translate(string fixtureId, FixturePrintAndReportSettings settings)
        {
            return new LocalStorage.ReportsSettings.ReportsSettings(fixtureId,
                                                                    Translate(settings.ReportHeader),
                                                                    Translate(settings.ReportFooter),
                                                                    Translate(settings.DefaultPrintSettings),
                                                                    Translate(settings.QuickPrintSettings),
                                                                    Translate(settings.DefaultPrintSettings?.PrintersOptions),
                                                                    settings.DefaultBoxScoreType.ToString(),
                                                                    Translate(settings.NamesFormat));
        }

        /// <summary>
        /// Only Local and International are mapped; any other value, such as an undefined int cast
        /// to the enum, throws ArgumentOutOfRangeException.
        /// </summary>
        public static LocalStorage.NamesFormat Translate(NamesFormat format)
        {
            return format switch
            {
                NamesFormat.Local => LocalStorage.NamesFormat.Local,
                NamesFormat.International => LocalStorage.NamesFormat.International,
                _ => throw new ArgumentOutOfRangeException(nameof(format), format, null)
            };
        }

        /// <summary>
        /// A null array becomes an empty array rather than null, and each element goes through the
        /// single-option overload below.
        /// </summary>
        public static PrintSettings[] Translate(DataContracts.Printing.PrinterOptions[] printersOptions) =>
            printersOptions?.Select(Translate).ToArray() ?? Array.Empty<PrintSettings>();

        /// <summary>
        /// No null check here, so every element must be non-null. Only the printer name and copy
        /// count are carried over; two-sided is always false and resolution null.
        /// </summary>
        public static PrintSettings Translate(DataContracts.Printing.PrinterOptions settings)
            => new PrintSettings(settings.PrinterName, settings.NumberOfCopies, false, null);

        /// <summary>
        /// A null input returns null; ReportType is stored as its enum name so that the reverse
        /// overload can parse it back.
        /// </summary>
        public static QuickPrintSettings Translate(ReportQuickPrintSettings settings)
        {
            return settings is not null ? new QuickPrintSettings(settings.HotKey,
                                                                 settings.ReportType.ToString(),
                                                                 settings.NumberOfCopies)
                                        : null;
        }

        /// <summary>
        /// PrintersOptions is not copied here; the record constructor receives it separately
        /// through the array overload.
        /// </summary>
        public static PrintSettings Translate(DataContracts.Printing.PrintSettings settings)
        {
            return settings is not null ? new PrintSettings(settings.PrinterName,
                                                            settings.NumberOfCopies,
                                                            settings.TwoSided,
                                                            settings.ResolutionDpi,
                                                            settings.Language)
                                        : null;
        }

        public static ImageInfo Translate(DataContracts.Printing.ImageInfo image)
        {
            return image is not null ? new ImageInfo(image.Base64, image.Format)
                                     : null;
        }

        #region Translation for the Reports Module

        /// <summary>
        /// Reverse direction. An empty or unparsable box score string yields default(BoxScoreType)
        /// instead of failing.
        /// </summary>
        public static FixturePrintAndReportSettings Translate(LocalStorage.ReportsSettings.ReportsSettings settings)
        {
            // This TryParse overload is case-sensitive and also accepts numeric strings.
            bool isBoxScoreMethodValid = Enum.TryParse(settings.DefaultBoxScoreType, out BoxScoreType boxScoreMethodResult);
            var defaultPrintSettings = Translate(settings.DefaultPrintSettings);

            // Printer options can only be attached when default print settings exist; without
            // them, the stored printer list is dropped in this direction.
            if (defaultPrintSettings is not null)
                defaultPrintSettings.PrintersOptions = settings.PrintersSettings?.Select(TranslatePrinterOptions).ToArray() ?? Array.Empty<DataContracts.Printing.PrinterOptions>();

            return new FixturePrintAndReportSettings
            {
                DefaultBoxScoreType = isBoxScoreMethodValid ? boxScoreMethodResult : default(BoxScoreType),
                NamesFormat = Translate(settings.NamesFormat),
                QuickPrintSettings = Translate(settings.QuickPrintSettings),
                DefaultPrintSettings = defaultPrintSettings,
                ReportHeader = Translate(settings.ReportsHeader),
                ReportFooter = Translate(settings.ReportsFooter)
            };
        }

        public static NamesFormat Translate(LocalStorage.NamesFormat format)
        {
            return format switch
            {
                LocalStorage.NamesFormat.Local => NamesFormat.Local,
                LocalStorage.NamesFormat.International => NamesFormat.International,
                _ => throw new ArgumentOutOfRangeException(nameof(format), format, null)
            };
        }

        /// <summary>
        /// Only the copy count and printer name are kept; the stored two-sided, resolution and
        /// language values are not carried into PrinterOptions.
        /// </summary>
        public static DataContracts.Printing.PrinterOptions TranslatePrinterOptions(PrintSettings settings)
        {
            return new DataContracts.Printing.PrinterOptions
            {
                NumberOfCopies = settings.NumberOfCopies,
                PrinterName = settings.PrinterName,
            };
        }

        public static ReportQuickPrintSettings Translate(QuickPrintSettings settings)
        {
            // This runs before the null check; a null settings passes null to TryParse, which
            // returns false, and null is returned anyway. An unknown name gives the default
            // ReportType.
            Enum.TryParse(settings?.ReportType, out ReportType reportType);
            return settings is not null ? new ReportQuickPrintSettings
            {
                HotKey = settings.HotKey,
                NumberOfCopies = settings.NumberOfCopies,
                ReportType = reportType
            } : null;
        }

        /// <summary>
        /// A missing stored language falls back to English, so the contract always carries a
        /// language.
        /// </summary>
        public static DataContracts.Printing.PrintSettings Translate(PrintSettings settings)
        {
            return settings is not null ? new DataContracts.Printing.PrintSettings
            {
                Language = settings.Language ?? LiveStats.DataContracts.LanguageDto.English,
                NumberOfCopies = settings.NumberOfCopies,
                PrinterName = settings.PrinterName,
                ResolutionDpi = settings.ResolutionDpi,
                TwoSided = settings.TwoSided
            } : null;
        }

        /// <summary>
        /// A null image stays null; otherwise the Base64 data and the format are copied unchanged.
        /// </summary>
        public static DataContracts.Printing.ImageInfo Translate(LocalStorage.ReportsSettings.ImageInfo image)
        {
            return image is not null ? new DataContracts.Printing.ImageInfo(image.Base64, image.Format)
                                     : null;
        }

        #endregion
    }
}
