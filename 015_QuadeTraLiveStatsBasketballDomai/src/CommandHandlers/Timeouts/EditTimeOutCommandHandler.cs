/*
 * Edits a timeout game action. Clock time, subtype and team are translated from command models,
 * and the blood-rule and call-review values pass through unchanged. The inherited edit base then
 * applies the optional review flag.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Timeouts
{
	public class EditTimeOutCommandHandler : EditGameActionCommandHandlerBase<EditTimeOutCommand>
	{
		public EditTimeOutCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void ExecuteEditGameAction(Fixture fixture, EditTimeOutCommand command)
		{
			fixture.EditTimeOut(command.GameActionId,
				CommandModelTranslator.Translate(command.ClockTime),
				CommandModelTranslator.Translate(command.Subtype),
				CommandModelTranslator.Translate(command.Team), 
				command.IsBloodRule,
				command.IsCallReview);
		}
	}
}
