/*
 * Wraps another ICommandSender so that every domain Command sent through SendAndWait is registered
 * with the DiagnosticsAggregator before being forwarded. Start, stop and infrastructure commands
 * pass straight through untimed.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Football.Hubs.Diagnostics
{
    public class DiagnosticsCommandSenderDecorator : ICommandSender
    {
        private readonly DiagnosticsAggregator diagnosticsAggregator;
        private readonly ICommandSender commandSender;

        public DiagnosticsCommandSenderDecorator(DiagnosticsAggregator diagnosticsAggregator, ICommandSender commandSender)
        {
            this.diagnosticsAggregator = diagnosticsAggregator;
            this.commandSender = commandSender;
        }

        public void Start(string connectionId)
        {
            commandSender.Start(connectionId);
        }

        public void Stop(string connectionId)
        {
            commandSender.Stop(connectionId);
        }

        public Task<CommandResultDto> SendAndWait(Command command)
        {
            // Tracking starts before sending, so the entry already exists if the resulting event
            // reaches the aggregator before the send task completes; otherwise that event would
            // find nothing to time.
            diagnosticsAggregator.StartTracking(command);
            return commandSender.SendAndWait(command);
        }

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand)
        {
            return commandSender.SendAndWait(infrastructureCommand);
        }
    }
}
