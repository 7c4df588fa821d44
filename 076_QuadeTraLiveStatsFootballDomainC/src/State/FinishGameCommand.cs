using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to finish the game.
    /// </summary>
    [DataContract]
    public class FinishGameCommand : FootballCommandBase
    {
        /// <summary>
        /// Nullable, so an absent game time can be told apart from zero.
        /// </summary>
        [DataMember(IsRequired = false, Name = "gameTime")]
        public TimeSpan? GameTime { get; set; }
    }
}
