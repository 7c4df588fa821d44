/*
 * Records a substitution at the translated clock time, passing the command's CorrelationId and
 * both teams' on-court ids to the fixture. Unlike the insert handler, the time is translated
 * without game rules.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
    public sealed class RegisterSubstitutionCommandHandler : CommandHandlerBase<RegisterSubstitutionCommand>
	{
		public RegisterSubstitutionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, RegisterSubstitutionCommand command)
		{
			fixture.RegisterSubstitution(
				CommandModelTranslator.Translate(command.ClockTime), 
				command.CorrelationId, 
				command.Team1OnCourtIds,
				command.Team2OnCourtIds);
		}
	}
}
