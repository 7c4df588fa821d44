/*
 * Edits an existing substitution group: the fixture receives the group id, the translated clock
 * time and both teams' players on court.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Substitutions;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Substitutions
{
	public class EditSubstitutionGroupCommandHandler : CommandHandlerBase<EditSubstitutionGroupCommand>
	{
		public EditSubstitutionGroupCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, EditSubstitutionGroupCommand command)
		{
			fixture.EditSubstitutions(command.SubstitutionGroupId,
				CommandModelTranslator.Translate(command.ClockTime),
				command.Team1PlayersOnCourt,
				command.Team2PlayersOnCourt);

			// The review flag is applied only after the edit. A null value leaves the flag
			// unchanged, while true or false is passed to HandleSubstitutionUserFlag.
			if (command.IsFlaggedForReview.HasValue)
			{
				fixture.HandleSubstitutionUserFlag(command.SubstitutionGroupId, command.IsFlaggedForReview.Value);
			}
		}
	}
}
