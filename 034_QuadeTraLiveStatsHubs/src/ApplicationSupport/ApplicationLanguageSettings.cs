/*
 * Describes the chosen user interface and reports languages, the lists each can be picked from,
 * and whether language setup or the language selector applies. All of these are required data
 * contract members.
 */
using QuadeTra.LiveStats.DataContracts;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

[DataContract]
public class ApplicationLanguageSettings
{
    [DataMember(IsRequired = true, Name = "userInterfaceLanguage")]
    public LanguageDto UserInterfaceLanguage { get; set; }

    [DataMember(IsRequired = true, Name = "reportsLanguage")]
    public LanguageDto ReportsLanguage { get; set; }

    [DataMember(IsRequired = true, Name = "languageSetupRequired")]
    public bool LanguageSetupRequired { get; set; }

    /// <summary>
    /// Both arrays are plain settable properties with no initializer, so they stay null until
    /// assigned.
    /// </summary>
    [DataMember(IsRequired = true, Name = "userInterfaceSupportedLanguages")]
    public Language[] UserInterfaceSupportedLanguages { get; set; }

    [DataMember(IsRequired = true, Name = "reportsSupportedLanguages")]
    public Language[] ReportsSupportedLanguages { get; set; }

    [DataMember(IsRequired = true, Name = "isLanguageSelectorEnabled")]
    public bool IsLanguageSelectorEnabled { get; set; }
}
