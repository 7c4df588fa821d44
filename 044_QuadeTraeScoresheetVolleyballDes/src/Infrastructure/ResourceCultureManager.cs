/*
 * Switches the domain, process-manager and UI resource sets to one culture together, so localized
 * strings from all three follow the selected language.
 */
using System.Globalization;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.Properties;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Resources;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.DataContracts;
using Properties = QuadeTra.eScoresheet.Volleyball.Domain.Properties;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Infrastructure;

public class ResourceCultureManager : IResourceCultureManager
{
    public void SetResourceCulture(LanguageDto language)
    {
        var cultureInfo = GetCulture(language);

        Properties.Resources.Culture = cultureInfo;
        Resources.Culture = cultureInfo;
        UiResources.Culture = cultureInfo;
    }

    public void SetReportsResourceCulture(LanguageDto language)
    {
    }

    /// <summary>
    /// CultureInfo.GetCultureInfo returns a cached read-only culture and throws
    /// CultureNotFoundException when the converted name is not a known culture.
    /// </summary>
    private static CultureInfo GetCulture(LanguageDto language) => CultureInfo.GetCultureInfo(language.ToDotNetCultureName());
}
