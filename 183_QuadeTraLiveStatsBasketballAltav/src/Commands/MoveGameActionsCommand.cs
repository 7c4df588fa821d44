/*
 * Names several actions and one target action. It carries no DataContract attributes and stores
 * the caller's array reference, so later changes to that array show through.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    public class MoveGameActionsCommand : AltavelCommand
    {
        public int[] GameActionIds { get; }

        public int TargetActionId { get; }

        public MoveGameActionsCommand(Guid commandId, Guid correlationId, string fixtureId, 
            int[] gameActionIds, int targetActionId)
            : base(commandId, correlationId, fixtureId)
        {
            GameActionIds = gameActionIds;
            TargetActionId = targetActionId;
        }
    }
}
