/*
 * Wraps another command sender so that every domain command sent through SendAndWait is first
 * registered with the diagnostics aggregator. This lets the aggregator time the command until a
 * correlated event comes back. Start, Stop and infrastructure commands pass straight to the inner
 * sender untracked.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Basketball.Hubs.Diagnostics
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
            // Tracking must start before sending; an event arriving before registration would find
            // no item and go unmeasured.
            diagnosticsAggregator.StartTracking(command);
            return commandSender.SendAndWait(command);
        }

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand)
        {
            // Infrastructure commands are forwarded without timing.
            return commandSender.SendAndWait(infrastructureCommand);
        }
    }
}
