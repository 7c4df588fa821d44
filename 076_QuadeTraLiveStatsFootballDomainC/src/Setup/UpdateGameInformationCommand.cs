/*
 * Setup command that can carry game details, rules and officials together; each section is
 * optional and null when omitted, beside the inherited validate flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    /// <summary>
    /// Represents the request to update game details.
    /// </summary>
    [DataContract]
    public class UpdateGameInformationCommand : GameSetupCommandBase
    {
        [DataMember(IsRequired = false, Name = "gameDetails")]
        public GameDetails? GameDetails { get; set; }

        [DataMember(IsRequired = false, Name = "rules")]
        public Rules? Rules { get; set; }

        [DataMember(IsRequired = false, Name = "officials")]
        public IReadOnlyCollection<Official>? Officials { get; set; }
    }
}
