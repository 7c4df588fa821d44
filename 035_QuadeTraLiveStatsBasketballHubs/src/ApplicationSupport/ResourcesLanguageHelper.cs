/*
 * Chooses the UI language in effect and applies it to the resource string lookups of the hub and
 * domain layers.
 */
using System.Globalization;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

public static class ResourcesLanguageHelper
{
    public static LanguageDto GetUsedLanguage(
        IApplicationMetadata basketballApplicationMetadata,
        IGlobalConfigurationManager globalConfigManager)
    {
        // A null modification date means the global configuration has no recorded change, so the
        // application's default language is used.
        if (globalConfigManager.LastConfigModificationDateUtc == null)
        {
            return basketballApplicationMetadata.DefaultLanguage;
        }

        return globalConfigManager.Configuration.UiLanguage;
    }

    public static void SetResourcesCulture(LanguageDto uiLanguage)
    {
        // English maps to the invariant culture, which selects the neutral resources; every other
        // language gets its own .NET culture.
        var cultureInfo = uiLanguage == LanguageDto.English
            ? CultureInfo.InvariantCulture
            : new CultureInfo(uiLanguage.ToDotNetCultureName());

        // Both settings are static, so the change affects resource lookups in the whole process,
        // not just the current request.
        Resources.Culture = cultureInfo;
        Domain.Properties.Resources.Culture = cultureInfo;
    }
}
