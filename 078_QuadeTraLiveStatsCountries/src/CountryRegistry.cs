/*
 * Loads the country list once, in the static constructor, from a JSON file embedded in this
 * assembly. Every CountryRegistry instance then shares that single array. If loading or parsing
 * throws, the error is logged and the list is left empty, so lookups find nothing instead of
 * failing.
 */
using QuadeTra.Logging;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace QuadeTra.LiveStats.Countries
{
    public sealed class CountryRegistry : ICountryRegistry
    {
        private static readonly Country[] _countries;

        static CountryRegistry()
        {
            var log = LoggerManager.GetLogger<CountryRegistry>();
            try
            {
                var json = LoadCountriesJson();
                _countries = JsonConvert.DeserializeObject<Country[]>(json);
            }
            catch (Exception ex)
            {
                log.Error(ex, "Error loading countries database.");
                _countries = new Country[] { };
            }
        }

        /// <summary>
        /// Returns the shared static array itself, so every caller and instance gets the same array
        /// object.
        /// </summary>
        public Country[] GetAllCountries() => _countries;

        public Country FindByIocCode(string iocCode)
        {
            // Null or blank codes return null without a search. Otherwise the first country whose
            // IocCode matches, ignoring case, is returned; for example "ger" matches "GER".
            return string.IsNullOrWhiteSpace(iocCode) ? null : _countries.FirstOrDefault(c => string.Compare(c.IocCode, iocCode, StringComparison.OrdinalIgnoreCase) == 0);
        }

        private static string LoadCountriesJson()
        {
            // The file must be embedded under this namespace-qualified name, for example
            // "QuadeTra.LiveStats.Countries.countries.json".
            var resourceName = typeof(CountryRegistry).Namespace + ".countries.json";
            using (var stream = typeof(CountryRegistry).GetTypeInfo().Assembly.GetManifestResourceStream(resourceName))
            {
                // A missing resource gives a null stream here; the exception thrown below is
                // caught by the static constructor, which falls back to an empty list.
                if (stream == null)
                {
                    throw new InvalidOperationException($"Unable to find '{resourceName}' as an embedded resource.");
                }
                using (var textReader = new StreamReader(stream))
                {
                    return textReader.ReadToEnd();
                }
            }
        }
    }
}
