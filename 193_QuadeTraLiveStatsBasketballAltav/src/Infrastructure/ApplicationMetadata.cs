using System;
using System.Collections.Generic;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure {
	public class ApplicationMetadata : IApplicationMetadata {
		public string ApplicationId => "LiveStats.Basketball.ALTAVAN";
		public string ApplicationDisplayName => "ALTAVAN Basketball LiveStats";
		public string ProductGroup => "LiveStats";
		public Version Version { get; }
		public ApplicationType ApplicationType => ApplicationType.Altavan;

		public Guid UpgradeCode { get; } = new Guid("AEF816D7-CE40-46ED-95A3-6325BD2C42F6");

		public LanguageDto DefaultLanguage { get; } = LanguageDto.EnglishUs;
		public LanguageDto[] SupportedUserInterfaceLanguages { get; } = {
			LanguageDto.EnglishUs
		};
		public LanguageDto[] SupportedReportingLanguages { get; } = {
			LanguageDto.EnglishUs
		};
		public IReadOnlyDictionary<LanguageDto, string> LanguageMap { get; } = new Dictionary<LanguageDto, string> {
			{ LanguageDto.EnglishUs, "en-US" }
		};

		private ApplicationMetadata() {
			Version = Assembly.GetExecutingAssembly().GetName().Version;
		}

		internal static IApplicationMetadata Instance { get; } = new ApplicationMetadata();
	}
}
