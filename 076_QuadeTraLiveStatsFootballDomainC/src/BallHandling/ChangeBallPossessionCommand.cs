using QuadeTra.LiveStats.Football.Domain.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.BallHandling
{
    /// <summary>
    /// Represents the request to change the ball possession.
    /// </summary>
    [DataContract]
    public class ChangeBallPossessionCommand : InGameCommandBase
    {
        /// <summary>
        /// Required, so the new possession team is always stated.
        /// </summary>
        [DataMember(Name = "teamInPossession", IsRequired = true)]
        public TeamId TeamInPossession { get; set; }
    }
}
