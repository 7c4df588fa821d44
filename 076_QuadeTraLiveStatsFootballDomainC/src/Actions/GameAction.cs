/*
 * Base action payload with the acting team and game time, both required; subclasses such as
 * InjuryTimeAction add fields.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class GameAction : IGameAction
    {
        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }

        [DataMember(IsRequired = true, Name = "gameTime")]
        public TimeSpan GameTime { get; set; }
    }
}
