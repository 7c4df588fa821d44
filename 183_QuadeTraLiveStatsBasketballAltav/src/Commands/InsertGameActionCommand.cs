/*
 * Base for commands that add a new action at a place given relative to existing ones. The position
 * type comes from the Events namespace and is also used by inserted events such as
 * FoulInsertedEvent.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public abstract class InsertGameActionCommand : AltavelCommand
    {
        [DataMember(IsRequired = true, Name = "position")]
        public GameActionRelativePosition Position { get; }

        protected InsertGameActionCommand(Guid commandId, Guid correlationId, string fixtureId, GameActionRelativePosition position)
            : base(commandId, correlationId, fixtureId)
        {
            Position = position;
        }
    }
}
