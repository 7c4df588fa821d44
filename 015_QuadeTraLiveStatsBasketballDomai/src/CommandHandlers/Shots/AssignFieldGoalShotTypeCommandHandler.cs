using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Sets the shot type of a field goal. The command's shot type is mapped to the domain model,
    /// and the field goal id and fast-break flag go unchanged to AssignFieldGoalShotType on the
    /// fixture.
    /// </summary>
    public class AssignFieldGoalShotTypeCommandHandler : CommandHandlerBase<AssignFieldGoalShotTypeCommand>
    {
        public AssignFieldGoalShotTypeCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, AssignFieldGoalShotTypeCommand command)
        {
            fixture.AssignFieldGoalShotType(command.FieldGoalId, CommandModelTranslator.Translate(command.ShotType), command.IsFastBreak);
        }
    }
}
