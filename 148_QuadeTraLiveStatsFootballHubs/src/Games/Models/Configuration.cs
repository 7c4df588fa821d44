/*
 * Builds the fixed option lists sent to clients with a game: installed printers, player positions
 * and staff roles read from enum attributes, formations and country codes. The constructor fills
 * the lists once. Every property is get-only, so the values cannot change after construction.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Countries;
using QuadeTra.LiveStats.Football.Hubs.Games.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations;
using QuadeTra.LiveStats.Football.Hubs.Games.Translators;
using System.Linq;
using Formation = QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations.Formation;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Configuration
    {
        [DataMember(Name = "countryCodes")]
        public string[] CountryCodes { get; }

        [DataMember(Name = "playerPositions")]
        public string[] PlayerPositions { get; }

        [DataMember(Name = "staffRoles")]
        public string[] StaffRoles { get; }

        [DataMember(Name = "printersNames")]
        public string[] PrintersNames { get; }

        [DataMember(Name = "defaultPrinter")]
        public string DefaultPrinter { get; }

        [DataMember(Name = "formations")]
        public Formation[] Formations { get; }

        [DataMember(Name = "tradingFeaturesEnabled")]
        public bool TradingFeaturesEnabled { get; }

        public Configuration(bool tradingFeaturesEnabled, bool loadPrinters = true)
        {
            // Skipping printer lookup leaves PrintersNames and DefaultPrinter null. The installed
            // printers are read through the Windows print spooler; elsewhere none are listed.
            if (loadPrinters && OperatingSystem.IsWindows())
            {
                PrintersNames = PrinterSettings.InstalledPrinters.Cast<string>().ToArray();
                DefaultPrinter = new PrinterSettings().PrinterName;
            }

            TradingFeaturesEnabled = tradingFeaturesEnabled;
            // Both lists hold the EnumMember values, not the C# member names, in the order
            // GetEnumValuesAsStrings produces.
            PlayerPositions = GetEnumValuesAsStrings<PlayingPosition>();
            StaffRoles = GetEnumValuesAsStrings<StaffType>();
            Formations = FormationProvider.GetAllFormations().Select(f => f.ToConfigurationFormation()).ToArray();
            ICountryRegistry countryRegistry = new CountryRegistry();
            // Countries whose IOC code is null, empty or whitespace are dropped. Duplicates are
            // not removed, and the order follows the registry.
            CountryCodes = countryRegistry
                .GetAllCountries()
                .Select(c => c.IocCode)
                .Where(ioc => !string.IsNullOrWhiteSpace(ioc))
                .ToArray();
        }

        /// <summary>
        /// Reads the type's public fields and keeps the Value of each EnumMemberAttribute found, so
        /// an enum member without that attribute is left out of the result.
        /// </summary>
        private static string[] GetEnumValuesAsStrings<T>()
        {
            var allPositions = typeof(T)
                .GetFields()
                .Select(f => Attribute.GetCustomAttribute(f, typeof(EnumMemberAttribute)))
                .OfType<EnumMemberAttribute>()
                .Select(a => a.Value)
                .OrderBy(s => s, StringComparer.InvariantCulture)
                .ToArray();

            return allPositions;
        }
    }
}
