/*
 * Holds the fixed choice lists offered when setting up a game, each serialized under the
 * camel-case name in its DataMember attribute. The constructor fills every list except the printer
 * names. Those stay null until a caller assigns them. The other properties have no setter, so
 * their arrays are assigned only in the constructor.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    [DataContract]
    public class GameSetupConfigurations
    {
        [DataMember(Name = "playerClassifications")]
        public double[] PlayerClassifications { get; }

        /// <summary>
        /// The only settable member, and the constructor leaves it null.
        /// </summary>
        [DataMember(Name = "printersNames")]
        public string[] PrintersNames { get; set; }

        [DataMember(Name = "reportLanguages")]
        public LanguageDto[] ReportLanguages { get; }

        [DataMember(Name = "countryCodes")]
        public string[] CountryCodes { get; }

        [DataMember(Name = "playerPositions")]
        public string[] PlayerPositions { get; }

        [DataMember(Name = "periodsCount")]
        public int[] PeriodsCount { get; }

        public GameSetupConfigurations()
        {
            // Eight values from 1 to 4.5 in steps of 0.5, in ascending order.
            PlayerClassifications = new double[] { 1, 1.5, 2, 2.5, 3, 3.5, 4, 4.5 };
            PlayerPositions = new string[] {"FWD", "GRD", "CEN"};
            // A game can be set up with two or four periods; no other count is offered here.
            PeriodsCount = new[] { 2, 4 };
            // Taken from the application metadata rather than built here, so the offered report
            // languages follow that list.
            ReportLanguages = ApplicationMetadata.SupportedReportingLanguages;
            // Fixed list of three-letter country codes; adding or removing a code here changes
            // what the setup offers.
            CountryCodes = new[]
            {
                "AFG", "ALB", "ALG", "ASA", "AND", "ANG", "ANT", "ARG", "ARM", "ARU", "AUS", "AUT", "AZE", "BAH",
                "BRN", "BAN", "BAR", "BLR", "BEL", "BIZ", "BEN", "BER", "BHU", "BOL", "BIH", "BOT", "BRA", "IVB",
                "BRU", "BUL", "BUR", "BDI", "CAM", "CMR", "CAN", "CPV", "CAY", "CAF", "CHA", "CHI", "CHN", "TPE",
                "COL", "COM", "CGO", "COK", "CRC", "CIV", "CRO", "CUB", "CYP", "CZE", "DEN", "DJI", "DMA", "DOM",
                "COD", "ECU", "EGY", "ESA", "GEQ", "ERI", "EST", "ETH", "FIJ", "FIN", "FRA", "GAB", "GEO", "GER",
                "GHA", "GBR", "GRE", "GRN", "GUM", "GUA", "GUI", "GBS", "GUY", "HAI", "HON", "HKG", "HUN", "ISL",
                "IND", "INA", "IRI", "IRQ", "IRL", "ISR", "ITA", "JAM", "JPN", "JOR", "KAZ", "KEN", "KIR", "KOS",
                "KUW", "KGZ", "LAO", "LAT", "LBN", "LES", "LBR", "LBA", "LIE", "LTU", "LUX", "MKD", "MAD", "MAW",
                "MAS", "MDV", "MLI", "MLT", "MHL", "MTN", "MRI", "MEX", "FSM", "MDA", "MON", "MGL", "MNE", "MAR",
                "MOZ", "MYA", "NAM", "NRU", "NEP", "NED", "NZL", "NCA", "NIG", "NGR", "PRK", "NOR", "OMA", "PAK",
                "PLW", "PLE", "PAN", "PNG", "PAR", "PER", "PHI", "POL", "POR", "PUR", "QAT", "ROU", "RUS", "RWA",
                "SKN", "LCA", "VIN", "SAM", "SMR", "STP", "KSA", "SEN", "SRB", "SEY", "SLE", "SGP", "SVK", "SLO",
                "SOL", "SOM", "RSA", "KOR", "SSD", "ESP", "SRI", "SUD", "SUR", "SWZ", "SWE", "SUI", "SYR", "TJK",
                "TAN", "THA", "GAM", "TLS", "TOG", "TGA", "TTO", "TUN", "TUR", "TKM", "TUV", "UGA", "UKR", "UAE",
                "USA", "URU", "UZB", "VAN", "VEN", "VIE", "ISV", "YEM", "ZAM", "ZIM"
            };
        }
    }
}
