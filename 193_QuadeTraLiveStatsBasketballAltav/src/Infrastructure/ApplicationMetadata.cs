/*
 * Supplies the fixed identity, language and role settings of the ALTAVAN basketball desktop app
 * through one shared instance. ProfilePathDirectory and LicensingProductId both return
 * ApplicationId, so changing that id also moves the profile directory and the licensing product
 * id. English (American) is the only user-interface and reporting language, and the language map
 * holds only its culture name. Only Version is worked out at run time; the other values are
 * constants or are built once with the instance.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure {
	public class ApplicationMetadata : ApplicationMetadataBase, IBasketballApplicationMetadata {
		public string ApplicationId => "LiveStats.Basketball.ALTAVAN";
		public string ApplicationDisplayName => "ALTAVAN Basketball LiveStats";
		public string Theme => "altavan";
		public string ProfilePathDirectory => ApplicationId;
		public string AutoUpdateDirectory => "ALTAVAN.Basketball";
		public ApplicationType ApplicationType => ApplicationType.LiveStats;
		public string LicenseSource => null;
		public string LicensingProductId => ApplicationId;

		public Guid UpgradeCode { get; } = new Guid("AEF816D7-CE40-46ED-95A3-6325BD2C42F6");

		public LanguageDto DefaultLanguage { get; } = LanguageDto.EnglishAmerican;
		public LanguageDto[] SupportedUserInterfaceLanguages { get; } = {
			LanguageDto.EnglishAmerican
		};
		public LanguageDto[] SupportedReportingLanguages { get; } = {
			LanguageDto.EnglishAmerican
		};
		public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; } = new Dictionary<LanguageDto, string> {
			{ LanguageDto.EnglishAmerican, "en-US" }
		};
		public LanguageConfiguration[] SupportedLanguages { get; } = {
			new LanguageConfiguration(LanguageDto.EnglishAmerican, true, true)
		};
		public bool IsDevelopment => false;
		public bool IsServer => false;
		public bool IsSupport => false;

		public Version Version { get; }

		private ApplicationMetadata() {
			// GetExecutingAssembly returns the assembly that contains this class, so Version is
			// this app's assembly version and not that of any caller.
			Version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
		}

		/// <summary>
		/// The constructor is private, so this property holds the only instance, created once when
		/// the type is first initialized.
		/// </summary>
		internal static IBasketballApplicationMetadata Instance { get; } = new ApplicationMetadata();
	}
}
