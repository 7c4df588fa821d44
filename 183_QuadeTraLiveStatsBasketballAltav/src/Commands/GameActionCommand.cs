/*
 * Base for commands aimed at one existing game action, identified by an integer id that subclasses
 * such as RemoveGameActionCommand and EditGameActionCommand inherit.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public abstract class GameActionCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "gameActionId")]
        public int GameActionId { get; }

        protected GameActionCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId) 
            : base(commandId, correlationId, fixtureId)
        {
            GameActionId = gameActionId;
        }
    }
}
