/*
 * Marks whether a recorded shot, found by its game action id, was saved and whether the save
 * counts as a team save; the validation rules come from the constructor's caller rather than being
 * created here.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Shots
{
    internal class AssignSaveOnShotCommandHandler : FootballCommandHandlerBase<AssignSaveOnShotCommand>
    {
        public AssignSaveOnShotCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AssignSaveOnShotCommand> validation) : base(repository, validation)
        {
        }

        protected override void Execute(AssignSaveOnShotCommand command, Fixture fixture)
        {
            fixture.AssignSaveOnShot(command.GameActionId, command.WasSaved, command.IsTeamSave);
        }
    }
}
