/*
 * Gives every basketball command handler the same cycle around a Fixture aggregate: load it by the
 * command's FixtureId, run the optional validator against the command and fixture, apply the
 * subclass's two-argument Execute, then store the fixture. Subclasses supply only that
 * two-argument Execute.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Validators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public abstract class CommandHandlerBase<TCommand> : LiveStats.Domain.CommandHandlers.CommandHandlerBase<TCommand> where TCommand : Command
	{
		private readonly ICommandValidation<TCommand> _validation;
		protected readonly IAggregateRepository<Fixture, string> Repository;

		protected CommandHandlerBase(IAggregateRepository<Fixture, string> repository, ICommandValidation<TCommand>? validation = default)
		{
			Repository = repository;
			_validation = validation;
		}

		protected override void Execute(TCommand command)
		{
			try
			{
				var fixture = Repository.Get(command.FixtureId);
				// The validator is optional, so with none passed to the constructor the
				// null-conditional call skips validation.
				_validation?.Validate(command, fixture);
				Execute(fixture, command);
				Repository.Store(fixture);
			}
			catch
			{
				// Any failure reaches this point, including a validation failure, and Reset runs
				// before the exception is rethrown unchanged to the caller.
				Repository.Reset();
				throw;
			}
		}

		protected abstract void Execute(Fixture fixture, TCommand command);
	}
}
