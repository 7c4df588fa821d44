using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    /// <summary>
    /// Represents the request to confirm the game setup.
    /// </summary>
    [DataContract]
    public class ConfirmGameSetupCommand : FootballCommandBase
    {
        /// <summary>
        /// Not required; when it is absent it is false and trading features stay off.
        /// </summary>
        [DataMember(Name = "tradingFeaturesEnabled")]
        public bool TradingFeaturesEnabled { get; set; }
    }
}
