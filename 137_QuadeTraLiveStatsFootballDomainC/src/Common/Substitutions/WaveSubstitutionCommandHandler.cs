/*
 * Applies a wave of substitutions for both teams at one game time in a single fixture call,
 * passing each team's players and goalkeeper separately; team one's arguments always come before
 * team two's, and validation is injected.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Substitutions
{
    internal class WaveSubstitutionCommandHandler : FootballCommandHandlerBase<WaveSubstitutionCommand>
    {
        public WaveSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<WaveSubstitutionCommand> validation) : base(repository, validation)
        {
            
        }

        protected override void Execute(WaveSubstitutionCommand command, Fixture fixture)
        {
            fixture.WaveSubstitutePlayers(command.GameTime, command.TimeStampUtc, command.TeamOnePlayers, command.TeamOneGoalKeeper, command.TeamTwoPlayers, command.TeamTwoGoalKeeper);
        }
    }
}
