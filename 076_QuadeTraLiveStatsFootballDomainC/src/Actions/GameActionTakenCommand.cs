/*
 * Update command that adds the game time an existing action was taken and the ball landing
 * location, both required on top of the inherited action id.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.BallHandling;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    public class GameActionTakenCommand : UpdateGameActionCommandBase
    {
        [DataMember(Name = "takenGameTime", IsRequired = true)]
        public TimeSpan TakenGameTime { get; set; }

        [DataMember(Name = "ballLandingLocation", IsRequired = true)]
        public Location BallLandingLocation { get; set; }
    }
}
