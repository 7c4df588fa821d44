/*
 * Wraps another command sender. It starts correlation-id timing in the CommandTracker before
 * forwarding each domain command, and passes every other call straight through.
 */
namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    using System.Threading.Tasks;

    using QuadeTra.LiveStats.DataContracts.Commands;
    using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

    public class DiagnosticsCommandSenderDecorator : ICommandSender
    {
        private readonly CommandTracker commandTracker;
        private readonly ICommandSender commandSender;

        public DiagnosticsCommandSenderDecorator(CommandTracker commandTracker, ICommandSender commandSender)
        {
            this.commandTracker = commandTracker;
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
            // causes. In the reverse order, a fast event could arrive before the entry exists and
            // go untimed.
            this.commandTracker.StartTracking(command.CorrelationId);
            // The inner task is returned as is, so its result and faults reach the caller
            // unchanged. Timing ends in the tracker's event callback, not here.
            return this.commandSender.SendAndWait(command);
        }

        public Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand)
        {
            // Infrastructure commands are forwarded without any tracking.
            return this.commandSender.SendAndWait(infrastructureCommand);
        }
    }
}
