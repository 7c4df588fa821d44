/*
 * Adds nothing to GameActionCommand: the inherited action id alone says which action the command
 * targets.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public class RemoveGameActionCommand : GameActionCommand
    {
        public RemoveGameActionCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId) 
            : base(commandId, correlationId, fixtureId, gameActionId)
        {
        }
    }
}
