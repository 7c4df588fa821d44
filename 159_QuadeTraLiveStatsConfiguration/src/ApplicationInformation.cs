/*
 * Holds descriptive data about the running application: its identifiers, version, supported
 * interface and reporting languages, and the selected language, culture and environment. It is a
 * plain settable property bag with no behaviour of its own.
 */
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Configuration;

public sealed class ApplicationInformation
{
    public string ApplicationId { get; set; }
    public string ApplicationDisplayName { get; set; }
    public string ProductGroup { get; set; }
    public Version Version { get; set; }
    public LanguageDto[] SupportedUserInterfaceLanguages { get; set; }
    public LanguageDto[] SupportedReportingLanguages { get; set; }

    public LanguageDto Language { get; set; }
    public string CultureName { get; set; }
    public EnvironmentType ApplicationEnvironment { get; set; }
}
