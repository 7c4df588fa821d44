using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Domain.Commands
{
    /// <summary>
    /// Base for commands; FixtureId, Id, CorrelationId and UserId, with their DataMember names, come
    /// from the contracts' Command, so the command executor takes these commands too.
    /// </summary>
    [DataContract]
    public abstract class Command : DataContracts.Commands.Command
    {
        protected Command()
        {
        }

        protected Command(string fixtureId, Guid id, Guid correlationId, string userId)
            : base(fixtureId, id, correlationId, userId)
        {
        }
    }
}
