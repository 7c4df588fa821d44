/*
 * Converts print and report settings between the service's data contracts and the
 * LocalStorage.ReportsSettings storage types, in both directions. Each overload returns null for
 * null input and copies fields one to one. Nested print settings, quick-print settings and header
 * or footer images go through the matching overloads, so a null nested object stays null in the
 * result. Report type is stored as text and parsed back, while paper kind is mapped between the
 * two enums case by case, with unmapped values rejected.
 */
using System;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;

namespace QuadeTra.LiveStats.Football.ReportingService
{
    public static class RepositoryTranslator
    {
        public static FixturePrintAndReportSettings Translate(LocalStorage.ReportsSettings.ReportsSettings reportsSettings)
        {
            // A fixture with no stored settings yields null rather than an empty contract.
            if (reportsSettings == null) return null;

            return new FixturePrintAndReportSettings
            {
                DefaultPrintSettings = Translate(reportsSettings.DefaultPrintSettings),
                QuickPrintSettings = Translate(reportsSettings.QuickPrintSettings),
                ReportHeader = Translate(reportsSettings.ReportsHeader),
                ReportFooter = Translate(reportsSettings.ReportsFooter),
            };
        }

        public static PrintSettings Translate(LocalStorage.ReportsSettings.PrintSettings printSettings)
        {
            if (printSettings == null) return null;

            return new PrintSettings
            {
                NumberOfCopies = printSettings.NumberOfCopies,
                PrinterName = printSettings.PrinterName,
                ResolutionDpi = printSettings.ResolutionDpi,
                TwoSided = printSettings.TwoSided,
                PaperKind = Translate(printSettings.Kind),
            };
        }

        public static QuickPrintSettings Translate(LocalStorage.ReportsSettings.QuickPrintSettings printSettings)
        {
            if (printSettings == null) return null;

            return new QuickPrintSettings
            {
                NumberOfCopies = printSettings.NumberOfCopies,
                HotKey = printSettings.HotKey,
                ReportType = Enum.TryParse(printSettings.ReportType, out ReportType res) ? res : ReportType.HalfTimeReport,
            };
        }

        public static ImageInfo Translate(LocalStorage.ReportsSettings.ImageInfo imageInfo)
        {
            if (imageInfo == null) return null;

            return new ImageInfo
            {
                Base64 = imageInfo.Base64,
                Format = imageInfo.Format,
            };
        }

        /// <summary>
        /// The fixture id is only written in this direction; reading settings back into the
        /// contract drops it.
        /// </summary>
        public static LocalStorage.ReportsSettings.ReportsSettings Translate(string fixtureId, FixturePrintAndReportSettings reportsSettings)
        {
            if (reportsSettings == null) return null;

            return new LocalStorage.ReportsSettings.ReportsSettings
            {
                FixtureId = fixtureId,
                DefaultPrintSettings = Translate(reportsSettings.DefaultPrintSettings),
                QuickPrintSettings = Translate(reportsSettings.QuickPrintSettings),
                ReportsHeader = Translate(reportsSettings.ReportHeader),
                ReportsFooter = Translate(reportsSettings.ReportFooter),
            };
        }

        public static LocalStorage.ReportsSettings.PrintSettings Translate(PrintSettings printSettings)
        {
            if (printSettings == null) return null;

            return new LocalStorage.ReportsSettings.PrintSettings
            {
                NumberOfCopies = printSettings.NumberOfCopies,
                PrinterName = printSettings.PrinterName,
                ResolutionDpi = printSettings.ResolutionDpi,
                TwoSided = printSettings.TwoSided,
                Kind = Translate(printSettings.PaperKind),
            };
        }

        public static LocalStorage.ReportsSettings.QuickPrintSettings Translate(QuickPrintSettings printSettings)
        {
            if (printSettings == null) return null;

            return new LocalStorage.ReportsSettings.QuickPrintSettings
            {
                NumberOfCopies = printSettings.NumberOfCopies,
                HotKey = printSettings.HotKey,
                ReportType = printSettings.ReportType.ToString(),
            };
        }

        public static LocalStorage.ReportsSettings.ImageInfo Translate(ImageInfo imageInfo)
        {
            if (imageInfo == null) return null;

            return new LocalStorage.ReportsSettings.ImageInfo
            {
                Base64 = imageInfo.Base64,
                Format = imageInfo.Format
            };
        }

        /// <summary>
        /// Only Letter and A2 through A6 have a storage equivalent; any other value throws
        /// ArgumentOutOfRangeException. That exception propagates out of the PrintSettings and
        /// ReportsSettings translations that call this one.
        /// </summary>
        public static LocalStorage.ReportsSettings.PaperKind Translate(PaperKind paperKind)
        {
            switch (paperKind)
            {
                case PaperKind.Letter:
                    return LocalStorage.ReportsSettings.PaperKind.Letter;
                case PaperKind.A2:
                    return LocalStorage.ReportsSettings.PaperKind.A2;
                case PaperKind.A3:
                    return LocalStorage.ReportsSettings.PaperKind.A3;
                case PaperKind.A4:
                    return LocalStorage.ReportsSettings.PaperKind.A4;
                case PaperKind.A5:
                    return LocalStorage.ReportsSettings.PaperKind.A5;
                case PaperKind.A6:
                    return LocalStorage.ReportsSettings.PaperKind.A6;
                default:
                    throw new ArgumentOutOfRangeException(nameof(paperKind), paperKind, null);
            }
        }

        /// <summary>
        /// Mirror of the mapping above: the same six kinds are accepted, and any other stored value
        /// throws.
        /// </summary>
        public static PaperKind Translate(LocalStorage.ReportsSettings.PaperKind paperKind)
        {
            switch (paperKind)
            {
                case LocalStorage.ReportsSettings.PaperKind.Letter:
                    return PaperKind.Letter;
                case LocalStorage.ReportsSettings.PaperKind.A2:
                    return PaperKind.A2;
                case LocalStorage.ReportsSettings.PaperKind.A3:
                    return PaperKind.A3;
                case LocalStorage.ReportsSettings.PaperKind.A4:
                    return PaperKind.A4;
                case LocalStorage.ReportsSettings.PaperKind.A5:
                    return PaperKind.A5;
                case LocalStorage.ReportsSettings.PaperKind.A6:
                    return PaperKind.A6;
                default:
                    throw new ArgumentOutOfRangeException(nameof(paperKind), paperKind, null);
            }
        }
    }
}
