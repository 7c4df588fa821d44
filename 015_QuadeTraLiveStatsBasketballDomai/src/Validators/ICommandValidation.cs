/*
 * Validates a command against a Fixture. TCommand is contravariant, so a validator for a base
 * command type also accepts derived commands.
 */
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Validators;

public interface ICommandValidation<in TCommand>
    where TCommand : Command
{
    void Validate(TCommand command, Fixture fixture);
}
