/*
 * Handles a set-interruption command by creating a new Interruption for the command's fixture,
 * applying the requested type to it and storing it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.Interruption;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.Interruption
{
    public class SetInterruptionCommandHandler : VolleyballCommandHandler<SetInterruptionCommand>
    {
        public SetInterruptionCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetInterruptionCommand command)
        {
            // A fresh id per command means each command produces a separate aggregate instead of
            // updating an earlier one.
            var interruption = new Domain.Common.Interruption.Interruption(command.FixtureId, Guid.NewGuid());
            interruption.SetInterruption(command.InterruptionType);
            Repository.Store(interruption);
        }
    }
}
