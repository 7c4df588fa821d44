using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    /// <summary>
    /// Base class for commands used to setup the game.
    /// </summary>
    [DataContract]
    public class GameSetupCommandBase : FootballCommandBase
    {
        /// <summary>
        /// Required flag that every setup command must send explicitly.
        /// </summary>
        [DataMember(IsRequired = true, Name = "validate")]
        public bool Validate { get; set; }
    }
}
