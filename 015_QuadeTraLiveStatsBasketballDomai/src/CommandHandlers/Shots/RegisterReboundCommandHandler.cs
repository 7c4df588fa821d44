/*
 * Records a rebound against a shot id. The clock time and team are translated, while the player id
 * and dead-ball flag are passed unchanged to RegisterRebound on the fixture.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    public class RegisterReboundCommandHandler : CommandHandlerBase<RegisterReboundCommand>
    {
        public RegisterReboundCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, RegisterReboundCommand command)
        {
            fixture.RegisterRebound(command.ShotId, CommandModelTranslator.Translate(command.ClockTime), CommandModelTranslator.Translate(command.Team), command.PlayerId, command.IsDeadBall);
        }
    }
}
