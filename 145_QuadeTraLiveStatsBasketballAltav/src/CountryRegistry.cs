/*
 * Looks up countries by IOC code in an array loaded once, by the static constructor, from a JSON
 * resource embedded in this assembly. Reading or deserializing failures are logged and leave the
 * array empty, so lookups then return null.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.Countries
{        
    public class CountryRegistry : ICountryRegistry
    {
        private static readonly Country[] Countries;

        static CountryRegistry()
        {
            var logger = LoggerManager.GetLogger<CountryRegistry>(); 
            try
            {
                Countries = JsonConvert.DeserializeObject<Country[]>(LoadCountriesJson());
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Error loading countries database");
                // An empty array keeps FindByIocCode working and returning null instead of making
                // the type initializer fail.
                Countries = new Country[0];
            }
        }

        public Country FindByIocCode(string iocCode)
        {
            // Ordinal case-insensitive comparison, so "usa" matches "USA"; with duplicate codes
            // the first entry in the array wins.
            return Countries.FirstOrDefault(c => string.Compare(c.IocCode, iocCode, StringComparison.OrdinalIgnoreCase) == 0);
        }

        private static string LoadCountriesJson()
        {
            // The resource name is the namespace plus "country-codes", so moving the class to
            // another namespace changes the name it looks for.
            var resourceName = $"{typeof(CountryRegistry).Namespace}.country-codes";
            using (var stream = typeof(CountryRegistry).GetTypeInfo().Assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException($"Unable to find '{resourceName}' as an embedded resource");
                }
                
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }            
        }
    }
}
