/*
 * Switches the resource culture of the play-by-play and reporting-service resource classes to the
 * culture of a given language for the lifetime of the object, and puts the previous cultures back
 * on Dispose, so localized strings read in between come out in that language.
 */
using System.Globalization;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.ReportingService.Properties;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    internal class LocalizedResources : System.IDisposable
    {
        private readonly CultureInfo _playByPlayResourceCulture;
        private readonly CultureInfo _reportingServiceResourceCulture;

        /// <summary>
        /// An undefined enum value falls back to InvariantCulture instead of building a culture
        /// from its name. Culture is a static property, so every thread sees the change until
        /// Dispose restores it.
        /// </summary>
        public LocalizedResources(LanguageDto language)
        {
            // store current resource culture
            _playByPlayResourceCulture = global::QuadeTra.LiveStats.Basketball.PlayByPlay.Properties.Resources.Culture;
            _reportingServiceResourceCulture = global::QuadeTra.LiveStats.Basketball.ReportingService.Properties.Resources.Culture;

            // set current resource culture
            var culture = !Enum.IsDefined(language)
                ? CultureInfo.InvariantCulture
                : new CultureInfo(language.ToDotNetCultureName());

            global::QuadeTra.LiveStats.Basketball.PlayByPlay.Properties.Resources.Culture = culture;
            global::QuadeTra.LiveStats.Basketball.ReportingService.Properties.Resources.Culture = culture;
        }

        /// <summary>
        /// Restores exactly the values captured in the constructor, so nested scopes unwind
        /// correctly only if disposed in reverse order.
        /// </summary>
        public void Dispose()
        {
            // restore
            global::QuadeTra.LiveStats.Basketball.PlayByPlay.Properties.Resources.Culture = _playByPlayResourceCulture;
            global::QuadeTra.LiveStats.Basketball.ReportingService.Properties.Resources.Culture = _reportingServiceResourceCulture;
        }
    }
}
