/*
 * Wraps another command sender so that each domain command starts a timing entry in the
 * diagnostics aggregator before it is passed on. Start, Stop and infrastructure commands go
 * straight to the wrapped sender.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using JetBrains.Annotations;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Diagnostics
{
    public class DiagnosticsCommandSenderDecorator : ICommandSender
    {
        private readonly DiagnosticsAggregator diagnosticsAggregator;
        private readonly ICommandSender commandSender;

        public DiagnosticsCommandSenderDecorator(
            [NotNull] DiagnosticsAggregator diagnosticsAggregator,
            [NotNull] ICommandSender commandSender)
        {
            this.diagnosticsAggregator = diagnosticsAggregator;
            this.commandSender = commandSender;
        }

        public void Start(string connectionId)
        {
            this.commandSender.Start(connectionId);
        }

        public void Stop(string connectionId)
        {
            this.commandSender.Stop(connectionId);
        }

        public Task<CommandResultDto> SendAndWait(Command command)
        {
            // Tracking starts before sending, so the start time comes before any event the command
            // produces, and the aggregator matches that event by this correlation id.
            this.diagnosticsAggregator.StartTracking(command.CorrelationId);
            return this.commandSender.SendAndWait(command);
        }

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand)
        {
            // Infrastructure commands are not timed.
            return this.commandSender.SendAndWait(infrastructureCommand);
        }
    }
}
