using System.Globalization;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Football.DesktopApp.Infrastructure
{
    /// <summary>
    /// Sets the culture of the hub messages and of the reports to the culture the application maps
    /// the chosen language to.
    /// </summary>
    public sealed class ResourceCultureManager : IResourceCultureManager
    {
        private readonly IApplicationMetadata _applicationMetadata;

        public ResourceCultureManager(IApplicationMetadata applicationMetadata)
        {
            _applicationMetadata = applicationMetadata;
        }

        public void SetResourceCulture(LanguageDto language)
        {
            Hubs.Properties.Resources.Culture = GetCulture(language);
        }

        public void SetReportsResourceCulture(LanguageDto language)
        {
            ReportingService.Properties.Resources.Culture = GetCulture(language);
        }

        private CultureInfo GetCulture(LanguageDto language) => CultureInfo.GetCultureInfo(_applicationMetadata.LanguageMap[language]);
    }
}
