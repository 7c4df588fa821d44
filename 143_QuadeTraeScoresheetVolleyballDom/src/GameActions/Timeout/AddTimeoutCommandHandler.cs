/*
 * Creates a new timeout aggregate, records the command's timeout in the given gameset, and stores
 * it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Timeout;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Timeout
{
    public class AddTimeoutCommandHandler : VolleyballCommandHandler<AddTimeoutCommand>
    {
        public AddTimeoutCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(AddTimeoutCommand command)
        {
            // A new id is generated for each command, so sending the same command twice creates
            // two separate timeouts.
            var timeout = new Timeout(command.FixtureId, Guid.NewGuid());
            timeout.AddTimeout(command.Timeout, command.GamesetNumber);
            Repository.Store(timeout);
        }
    }
}
