/*
 * Publishes commands on the service bus and pairs each with its reply from a reply queue per
 * connection. Start subscribes the queue, routing each result type to its own handler. SendAndWait
 * parks a container under the command id, publishes, then awaits the container's handle for at
 * most the configured timeout. Handlers complete the container whose id matches, which ends the
 * wait; once the entry is gone a reply is only logged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Infrastructure.V2.Commanding
{
    public class CommandSender : ICommandSender
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<CommandSender>();
        private readonly IServiceBus _serviceBus;
        /// <summary>
        /// Connection "abc" maps to "CommandResults[ConnectionId:abc]"; Start and Stop both derive
        /// the name here, so they address the same queue.
        /// </summary>
        private static readonly Func<string, string> _getQueueName = connectionId => $"CommandResults[ConnectionId:{connectionId}]";
        private static readonly TimeSpan _defaultCommandTimeout = TimeSpan.FromSeconds(5);
        private readonly TimeSpan _commandTimeout;

        /// <summary>
        /// Infrastructure commands default to 30 seconds and fixture commands to 5; the
        /// three-argument constructor supplies both otherwise.
        /// </summary>
        private static readonly TimeSpan _defaultInfrastructureCommandTimeout = TimeSpan.FromSeconds(30);
        private readonly TimeSpan _infrastructureCommandTimeout;

        public CommandSender(IServiceBus serviceBus) : this(serviceBus, _defaultCommandTimeout, _defaultInfrastructureCommandTimeout) { }

        private readonly List<string> _connectionIdsRegistered = new List<string>();
        private readonly ConcurrentDictionary<Guid, CommandResultWithWaitHandle<CommandResultDto>> _commandWaitHandles = new ConcurrentDictionary<Guid, CommandResultWithWaitHandle<CommandResultDto>>();
        private readonly ConcurrentDictionary<Guid, CommandResultWithWaitHandle<InfrastructureCommandResultDto>> _infrastructureCommandWaitHandles = new ConcurrentDictionary<Guid, CommandResultWithWaitHandle<InfrastructureCommandResultDto>>();

        public CommandSender(IServiceBus serviceBus, TimeSpan commandTimeout, TimeSpan infrastructureCommandTimeout) {
            _serviceBus = serviceBus;
            _commandTimeout = commandTimeout;
            _infrastructureCommandTimeout = infrastructureCommandTimeout;
        }

        public void Start(string connectionId) {
            if (_connectionIdsRegistered.Contains(connectionId))
                return;

            _connectionIdsRegistered.Add(connectionId);

            // The queue may be deleted and recreated when starting and is removed when
            // unsubscribing; messages and the queue expire after 10 seconds.
            var serviceBusSubscriptionOptions = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithDeleteQueueOnUnsubscribe(true)
                .WithMessageExpiry(TimeSpan.FromSeconds(10))
                .WithQueueExpiry(TimeSpan.FromSeconds(10));

            _serviceBus.SubscribeMulti(_getQueueName(connectionId), serviceBusSubscriptionOptions,
                Sub.Create<CommandResultDto>(HandleCommandResult),
                Sub.Create<InfrastructureCommandResultDto>(HandleInfrastructureCommandResult));
        }

        /// <summary>
        /// Stop does not check the list; it always unsubscribes the derived queue name and then
        /// removes the id, letting a later Start resubscribe.
        /// </summary>
        public void Stop(string connectionId) {
            var queueName = _getQueueName(connectionId);
            _serviceBus.Unsubscribe(queueName);
            _connectionIdsRegistered.Remove(connectionId);
        }

        public async Task<CommandResultDto> SendAndWait(Command command) {
            var commandResultContainer = new CommandResultWithWaitHandle<CommandResultDto>();
            // A second pending wait on the same command id is refused with
            // InvalidOperationException instead of replacing the first container.
            if (!_commandWaitHandles.TryAdd(command.Id, commandResultContainer)) {
                throw new InvalidOperationException("Cannot wait on command ID, someone else is already watching this command");
            }

            try {
                _serviceBus.Publish(new CommandEnvelopeDto(command.FixtureId, command), context => { context.CorrelationId = command.CorrelationId; });
            }
            catch {
                CommandResultWithWaitHandle<CommandResultDto> removedContainer;
                _commandWaitHandles.TryRemove(command.Id, out removedContainer);
                commandResultContainer.WaitHandle.Dispose();
                throw;
            }
            // Its return value is ignored; the container is checked after removal, so a reply
            // stored between the timeout and the TryRemove is still returned.
            await commandResultContainer.WaitHandle.WaitOneAsync(_commandTimeout);

            // The out argument replaces the local with the removed entry, which is the container
            // added above, since only this method removes keys from the dictionary.
            _commandWaitHandles.TryRemove(command.Id, out commandResultContainer);

            // A timed-out fixture command yields a result built from the command's ids, e.g.
            // ErrorMessage "Command timed out after 00:00:05" with the 5-second default.
            return commandResultContainer.HasCommandResult ? commandResultContainer.CommandResult : new CommandResultDto(command.FixtureId) {
                CommandId = command.Id,
                CorrelationId = command.CorrelationId,
                ErrorMessage = $"Command timed out after {_commandTimeout}"
            };
        }

        public async Task<InfrastructureCommandResultDto> SendAndWait(InfrastructureCommandDto infrastructureCommand) {
            // The generated id is written back into the caller's command, so the command, its
            // pending entry and its matching result share one id.
            if (infrastructureCommand.Id == Guid.Empty) {
                infrastructureCommand.Id = Guid.NewGuid();
            }

            var commandResultContainer = new CommandResultWithWaitHandle<InfrastructureCommandResultDto>();
            if (!_infrastructureCommandWaitHandles.TryAdd(infrastructureCommand.Id, commandResultContainer)) {
                throw new InvalidOperationException("Cannot wait on command ID, someone else is already watching this command");
            }

            try {
                // No correlation id is placed on the message context for infrastructure commands.
                _serviceBus.Publish(new InfrastructureCommandEnvelopeDto {
                    Command = infrastructureCommand
                });
            }
            catch {
                CommandResultWithWaitHandle<InfrastructureCommandResultDto> removedContainer;
                _infrastructureCommandWaitHandles.TryRemove(infrastructureCommand.Id, out removedContainer);
                commandResultContainer.WaitHandle.Dispose();
                throw;
            }
            await commandResultContainer.WaitHandle.WaitOneAsync(_infrastructureCommandTimeout);

            _infrastructureCommandWaitHandles.TryRemove(infrastructureCommand.Id, out commandResultContainer);

            // With the 30-second default the message reads "Command timed out after 00:00:30".
            return commandResultContainer.HasCommandResult ? commandResultContainer.CommandResult : new InfrastructureCommandResultDto {
                CommandId = infrastructureCommand.Id,
                CorrelationId = infrastructureCommand.CorrelationId,
                ErrorMessage = $"Command timed out after {_infrastructureCommandTimeout}"
            };
        }

        /// <summary>
        /// Invoked for each result on the reply queue; an unknown id, such as one whose sender
        /// already timed out, is logged at debug level and the result dropped.
        /// </summary>
        private void HandleCommandResult(CommandResultDto commandResult, IMessageDeliveryContext messageDeliveryContext) {
            CommandResultWithWaitHandle<CommandResultDto> commandResultContainer;
            if (_commandWaitHandles.TryGetValue(commandResult.CommandId, out commandResultContainer))
                commandResultContainer.SetResult(commandResult);
            else {
                _logger.Debug("Command result received for a command I am not tracking. CommandId: {0}", commandResult.CommandId);
            }
        }

        private void HandleInfrastructureCommandResult(InfrastructureCommandResultDto commandResult, IMessageDeliveryContext messageDeliveryContext) {
            CommandResultWithWaitHandle<InfrastructureCommandResultDto> commandResultContainer;
            if (_infrastructureCommandWaitHandles.TryGetValue(commandResult.CommandId, out commandResultContainer))
                commandResultContainer.SetResult(commandResult);
            else {
                _logger.Debug("Infrastructure command result received for a command I am not tracking. FixtureId:{0}, CommandId: {1}", commandResult.FixtureId, commandResult.CommandId);
            }
        }

        /// <summary>
        /// A result slot plus a manual-reset event that starts unsignaled and stays set once
        /// signalled.
        /// </summary>
        private class CommandResultWithWaitHandle<T>
        {
            public ManualResetEvent WaitHandle { get; }
            public T CommandResult { get; private set; }

            /// <summary>
            /// Presence means non-null, so SetResult(null) is indistinguishable from no reply.
            /// </summary>
            public bool HasCommandResult => CommandResult != null;

            public CommandResultWithWaitHandle()
            {
                WaitHandle = new ManualResetEvent(false);
            }

            public void SetResult(T commandResult)
            {
                // Storing before Set ensures the woken waiter sees the result.
                CommandResult = commandResult;
                WaitHandle.Set();
            }
        }
    }
}
