/*
 * Wraps another command sender to time fixture commands with a CommandTracker. Start clears
 * earlier tracking items before starting the inner sender, and each fixture SendAndWait starts
 * tracking before delegating, so the measured time includes publishing. Infrastructure commands
 * and Stop pass straight through untracked.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Infrastructure.Diagnostics
{
    public class DiagnosticsCommandSenderDecorator : ICommandSender
    {
        private readonly CommandTracker _commandTracker;
        private readonly ICommandSender _commandSender;

        public DiagnosticsCommandSenderDecorator(CommandTracker commandTracker, ICommandSender commandSender) {
            _commandTracker = commandTracker;
            _commandSender = commandSender;
        }

        public void Start(string connectionId) {
            _commandTracker.Reset();
            _commandSender.Start(connectionId);
        }

        public void Stop(string connectionId) {
            _commandSender.Stop(connectionId);
        }

        public Task<CommandResultDto> SendAndWait(Command command) {
            // Tracking must start before the send, because the resulting event can reach the
            // tracker while the inner SendAndWait is still waiting.
            _commandTracker.StartTracking(command);
            return _commandSender.SendAndWait(command);
        }

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand) {
            return _commandSender.SendAndWait(infrastructureCommand);
        }
    }
}
