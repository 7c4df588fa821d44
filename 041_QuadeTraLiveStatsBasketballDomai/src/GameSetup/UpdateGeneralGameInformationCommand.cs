/*
 * Command carrying the general game details plus optional officials, statisticians, game rules,
 * operating mode and license options for a fixture. The constructors set only the base
 * identifiers, so callers assign the payload afterwards through the properties.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup
{
    [DataContract]
    public class UpdateGeneralGameInformationCommand : AltavelCommand
    {
        /// <summary>
        /// The only required payload member. An input missing gameDetails fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true, Name = "gameDetails")]
        public GeneralGameInfo GameDetails { get; set; }

        /// <summary>
        /// Optional, so a null array after deserialization means the member was not sent. An empty
        /// array means it was sent with no officials.
        /// </summary>
        [DataMember(IsRequired = false, Name = "officials")]
        public Official[] Officials { get; set; }

        [DataMember(IsRequired = false, Name = "statisticians")]
        public StatisticianInfo[] Statisticians { get; set; }

        [DataMember(IsRequired = false, Name = "gameRules")]
        public GameRulesInfo GameRules { get; set; }

        [DataMember(IsRequired = false, Name = "operatingMode")]
        public OperatingModeInfo OperatingMode { get; set; }

        [DataMember(IsRequired = false, Name = "licenseOptions")]
        public LicenseOptions LicenseOptions { get; set; }

        public UpdateGeneralGameInformationCommand()
        {
        }

        public UpdateGeneralGameInformationCommand(
            Guid commandId,
            Guid correlationId,
            string fixtureId)
            : base(commandId, correlationId, fixtureId)
        {
        }
    }
}
