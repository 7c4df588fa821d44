/*
 * Builds the option lists offered during game setup as a data contract with explicit camelCase
 * member names. GetDefault fills fixed lists for player classifications, positions, period counts
 * and country codes. It copies the caller's report languages and timeout subtypes into arrays,
 * using a fallback for either one when it is null. TimeoutSubtypes stays out of the serialized
 * form and exists only on the in-memory object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup
{
    [DataContract]
    public class GameSetupConfigurations
    {
        [DataMember(Name = "playerClassifications")]
        public double[] PlayerClassifications { get; set; }
        [DataMember(Name = "printersNames")]
        public string[] PrintersNames { get; set; }
        [DataMember(Name = "reportLanguages")]
        public LanguageDto[] ReportLanguages { get; set; }
        [DataMember(Name = "countryCodes")]
        public string[] CountryCodes { get; set; }
        [DataMember(Name = "playerPositions")]
        public string[] PlayerPositions { get; set; }
        [DataMember(Name = "periodsCount")]
        public int[] PeriodsCount { get; set; }
        /// <summary>
        /// Left out of the serialized contract, so anything receiving the serialized object gets no
        /// timeout subtypes.
        /// </summary>
        [IgnoreDataMember]
        public TimeOutSubtype[] TimeoutSubtypes { get; set; }

        /// <summary>
        /// Each call creates a new instance with new arrays, so changing one result does not affect
        /// another.
        /// </summary>
        public static GameSetupConfigurations GetDefault(IEnumerable<LanguageDto> supportedReportingLanguages,
            IEnumerable<TimeOutSubtype> timeoutTypes)
        {
            var d = new GameSetupConfigurations();

            // Eight values from 1 to 4.5 in steps of 0.5.
            d.PlayerClassifications = new double[] { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5 };
            d.PlayerPositions = new[] { "FWD", "GRD", "CEN" };
            d.PeriodsCount = new[] { 2, 4 };
            // A null language sequence gives an empty array, not null, so the serialized member is
            // still an array; ToArray copies the sequence, so later changes to the caller's
            // collection do not show here.
            d.ReportLanguages = supportedReportingLanguages != null ? supportedReportingLanguages.ToArray() : new LanguageDto[] { };
            // Unlike the languages, a null timeout sequence does not give an empty array but the
            // two subtypes Full and Officials.
            d.TimeoutSubtypes = timeoutTypes != null ? timeoutTypes.ToArray() : new[] { TimeOutSubtype.Full, TimeOutSubtype.Officials };
            // Fixed list of three-letter uppercase codes, offered in exactly this order.
            d.CountryCodes = new[] { "AFG", "ALB", "ALG", "ASA", "AND", "ANG", "ANT", "ARG", "ARM", "ARU", "AUS", "AUT", "AZE", "BAH", "BRN", "BAN", "BAR",
                "BLR", "BEL", "BIZ", "BEN", "BER", "BHU", "BOL", "BIH", "BOT", "BRA", "IVB", "BRU", "BUL", "BUR", "BDI", "CAM", "CMR", "CAN", "CPV", "CAY", "CAF", "CHA",
                "CHI", "CHN", "TPE", "COL", "COM", "CGO", "COK", "CRC", "CIV", "CRO", "CUB", "CYP", "CZE", "DEN", "DJI", "DMA", "DOM", "COD", "ECU", "EGY", "ESA", "GEQ", "ERI",
                "EST", "ETH", "FIJ", "FIN", "FRA", "GAB", "GEO", "GER", "GHA", "GIB", "GBR", "GRE", "GRN", "GUM", "GUA", "GUI", "GBS", "GUY", "HAI", "HON", "HKG", "HUN", "ISL",
                "IND", "INA", "IRI", "IRQ", "IRL", "ISR", "ITA", "JAM", "JPN", "JOR", "KAZ", "KEN", "KIR", "KOS", "KUW", "KGZ", "LAO", "LAT", "LBN", "LES", "LBR", "LBA", "LIE",
                "LTU", "LUX", "MKD", "MAD", "MAW", "MAS", "MDV", "MLI", "MLT", "MHL", "MTN", "MRI", "MEX", "FSM", "MDA", "MON", "MGL", "MNE", "MAR", "MOZ", "MYA", "NAM", "NRU",
                "NEP", "NED", "NZL", "NCA", "NIG", "NGR", "PRK", "NOR", "OMA", "PAK", "PLW", "PLE", "PAN", "PNG", "PAR", "PER", "PHI", "POL", "POR", "PUR", "QAT", "ROU", "RUS",
                "RWA", "SKN", "LCA", "VIN", "SAM", "SMR", "STP", "KSA", "SEN", "SRB", "SEY", "SLE", "SGP", "SVK", "SLO", "SOL", "SOM", "RSA", "KOR", "SSD", "ESP", "SRI", "SUD",
                "SUR", "SWZ", "SWE", "SUI", "SYR", "TJK", "TAN", "THA", "GAM", "TLS", "TOG", "TGA", "TTO", "TUN", "TUR", "TKM", "TUV", "UGA", "UKR", "UAE", "USA", "URU", "UZB",
                "VAN", "VEN", "VIE", "ISV", "YEM", "ZAM", "ZIM"
            };
            return d;
        }
    }
}
