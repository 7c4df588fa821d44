/*
 * Base for process managers that dispatch events to themselves and may issue commands in response.
 * Feed dispatches live events and passes any queued commands to the supplied handler. Reset first
 * clears state through the subclass, then replays the history with IsRehydrating set, so commands
 * raised during that replay are dropped.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Domain
{
    public abstract class ProcessManagerBase
    {
        public bool IsRehydrating { get; private set; }

        protected readonly EventDispatcher Dispatcher = new EventDispatcher();

        private System.Action<Command> commandHandler;

        protected ProcessManagerBase()
        {
        }

        public void Feed(IEnumerable<Event> events, System.Action<Command> commandHandler)
        {
            // The handler is kept after Feed returns, so later QueueCommand calls still reach it.
            this.commandHandler = commandHandler;
            Dispatcher.Send(this, events);
        }

        public void Reset(IEnumerable<Event> events)
        {
            Guard.ArgumentNotNull(events, nameof(events));

            IsRehydrating = true;
            ResetState();
            Dispatcher.Send(this, events);
            IsRehydrating = false;
        }

        protected abstract void ResetState();

        protected void QueueCommand(Command command)
        {
            Guard.ArgumentNotNull(command, nameof(command));

            if (IsRehydrating)
                return;

            // Before the first Feed the handler is null, so commands are silently dropped.
            commandHandler?.Invoke(command);
        }
    }
}
