/*
 * Shapes fixture print and report settings into a serializable view model. FromFixtureSettings
 * copies the box score type, header, footer and names format directly. It fills the default
 * printer fields and the quick-print block only when the fixture holds those sections, so either
 * part may come back with default values. QuickPrintSettingsViewModel is the nested hot-key print
 * option that the main model carries.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts;
using System.Runtime.Serialization;
using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.PrintSettings
{
	[DataContract]
	public class PrintSettingsViewModel
	{
		[DataMember(IsRequired = true, Name = "numberOfCopies")]
		public int NumberOfCopies { get; set; }

		[DataMember(IsRequired = false, Name = "printerName")]
		public string PrinterName { get; set; }

		[DataMember(IsRequired = true, Name = "twoSided")]
		public bool TwoSided { get; set; }

		/// <summary>
		/// Null leaves the resolution unspecified, and FromFixtureSettings also leaves it null when
		/// the fixture has no default print settings.
		/// </summary>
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

		/// <summary>
		/// Expects a non-null settings argument: every property is read without a null check, so a
		/// null one throws NullReferenceException on the first read.
		/// </summary>
		internal static PrintSettingsViewModel FromFixtureSettings(FixturePrintAndReportSettings settings)
		{
			var result = new PrintSettingsViewModel
			{
				DefaultBoxScoreType = settings.DefaultBoxScoreType,
				ReportHeader = settings.ReportHeader,
				ReportFooter = settings.ReportFooter,
				NamesFormat = settings.NamesFormat
			};

			// Without default print settings, NumberOfCopies stays 0 and TwoSided stays false,
			// while PrinterName, ResolutionDpi and Language stay null.
			if (settings.DefaultPrintSettings != null)
			{
				result.NumberOfCopies = settings.DefaultPrintSettings.NumberOfCopies;
				result.PrinterName = settings.DefaultPrintSettings.PrinterName;
				result.TwoSided = settings.DefaultPrintSettings.TwoSided;
				result.ResolutionDpi = settings.DefaultPrintSettings.ResolutionDpi;
				// The LanguageDto alias at the top fixes the ConvertTo target to the LiveStats
				// data contracts type.
				result.Language = settings.DefaultPrintSettings.Language.ConvertTo<LanguageDto>();
			}

			// QuickPrintSettings stays null when the fixture has none, which the optional data
			// member allows.
			if (settings.QuickPrintSettings != null)
			{
				result.QuickPrintSettings = new QuickPrintSettingsViewModel
				{
					NumberOfCopies = settings.QuickPrintSettings.NumberOfCopies,
					HotKey = settings.QuickPrintSettings.HotKey,
					ReportType = settings.QuickPrintSettings.ReportType
				};
			}

			return result;
		}
	}

	[DataContract]
	public class QuickPrintSettingsViewModel
	{
		[DataMember(IsRequired = true, Name = "hotKey")]
		public string HotKey { get; set; }

		[DataMember(IsRequired = true, Name = "reportType")]
		public ReportType ReportType { get; set; }

		[DataMember(IsRequired = true, Name = "numberOfCopies")]
		public int NumberOfCopies { get; set; }
	}
}
