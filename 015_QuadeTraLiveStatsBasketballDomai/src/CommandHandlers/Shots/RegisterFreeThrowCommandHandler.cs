using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for RegisterFreeThrowCommand.
    /// </summary>
    public class RegisterFreeThrowCommandHandler : CommandHandlerBase<RegisterFreeThrowCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RegisterFreeThrowCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public RegisterFreeThrowCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, RegisterFreeThrowCommand command)
        {
            // Registers one free throw in a set, linked to its foul and set id; the assist player
            // is passed along with the make or miss.
            fixture.RegisterFreeThrow(CommandModelTranslator.Translate(command.ClockTime), command.WasMade, command.PlayerId, command.FoulId, command.IsFastBreak, command.AssistPlayerId, command.SetId);
        }
    }
}
