/*
 * Bundles the general game setup for a fixture. Game details is the one required member;
 * officials, statisticians, game rules, operating mode and license options are optional. All
 * values are stored as given and are read-only afterwards.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateGeneralGameInformationCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "gameDetails")]
        public GeneralGameInfo GameDetails { get; }
        
        /// <summary>
        /// The officials and statisticians arrays may be null when absent. The command holds the
        /// caller's array references directly, so later changes to an array's elements are visible
        /// through it.
        /// </summary>
        [DataMember(IsRequired = false, Name = "officials")]
        public Official[] Officials { get; }

        [DataMember(IsRequired = false, Name = "statisticians")]
        public StatisticianInfo[] Statisticians { get; }

        [DataMember(IsRequired = false, Name = "gameRules")]
        public GameRulesInfo GameRules { get;  }
        
        [DataMember(IsRequired = false, Name = "operatingMode")]
        public OperatingModeInfo OperatingMode { get;  }

        [DataMember(IsRequired = false, Name = "licenseOptions")]
        public LicenseOptions LicenseOptions { get; }


        /// <summary>
        /// The parameter order differs from the property order: gameRules comes before
        /// operatingMode, and statisticians comes last, after licenseOptions. Positional callers
        /// must follow this list, not the property layout.
        /// </summary>
        public UpdateGeneralGameInformationCommand(
            Guid commandId, 
            Guid correlationId,
            string fixtureId, 
            GeneralGameInfo gameDetails,
            Official[] officials,
            GameRulesInfo gameRules,
            OperatingModeInfo operatingMode,
            LicenseOptions licenseOptions,
            StatisticianInfo[] statisticians) : base(commandId, correlationId, fixtureId)
        {
            GameDetails = gameDetails;
            Officials = officials;
            OperatingMode = operatingMode;
            GameRules = gameRules;
            LicenseOptions = licenseOptions;
            Statisticians = statisticians;
        }
    }
}
