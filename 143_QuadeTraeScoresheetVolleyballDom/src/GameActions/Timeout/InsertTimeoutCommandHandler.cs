/*
 * Creates a new timeout aggregate with a fresh id, records it as inserted after the given action
 * in the given gameset with its user flag, then stores it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Timeout
{
    public class InsertTimeoutCommandHandler : VolleyballCommandHandler<InsertTimeoutCommand>
    {
        public InsertTimeoutCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(InsertTimeoutCommand command)
        {
            var timeout = new Timeout(command.FixtureId, Guid.NewGuid());
            timeout.InsertTimeout(command.Timeout, command.GamesetNumber, command.AfterActionId, command.IsUserFlagged);
            Repository.Store(timeout);
        }
    }
}
