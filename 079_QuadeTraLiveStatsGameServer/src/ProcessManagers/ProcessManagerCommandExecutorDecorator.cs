/*
 * Wraps a command executor so that the events a command produces are fed to process managers.
 * Commands those managers emit run through the same inner executor, repeating until no new events
 * appear. Everything is then committed once. Process managers are reset from the stored event
 * stream before the first command and again after any failure. An instance is bound to the first
 * fixture id it sees.
 */
using System;
using System.Linq;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.Instrumentation;
using Command = QuadeTra.LiveStats.DataContracts.Commands.Command;

namespace QuadeTra.LiveStats.GameServer.ProcessManagers
{
    /// <summary>
    ///     Executes Process Managers after applying a command
    /// </summary>
    public class ProcessManagerCommandExecutorDecorator : ICommandExecutor
    {
        private static readonly ILogger Logger =
            LoggerManager.GetLogger<ProcessManagerCommandExecutorDecorator>();

        private static readonly MetricNameGenerator MetricNameGenerator =
            MetricNameGenerator.Create<ProcessManagerCommandExecutorDecorator>();

        private readonly ICommandExecutor commandExecutor;
        private readonly IEventStore eventStore;
        private readonly ProcessManagerBase[] processManagers;
        private readonly IRepository repository;

        private bool processManagersRehydrated;
        private string fixtureId;

        public ProcessManagerCommandExecutorDecorator(ICommandExecutor commandExecutor, IRepository repository,
            ProcessManagerBase[] processManagers, IEventStore eventStore)
        {
            this.commandExecutor = commandExecutor;
            this.repository = repository;
            this.processManagers = processManagers;
            this.eventStore = eventStore;
        }

        public void Execute(Command command)
        {
            // The first call passes because null falls back to the command's own id. For example,
            // once bound to "A", a command for "B" compares "A" with "B" and throws before
            // anything runs.
            if((fixtureId??command.FixtureId)!=command.FixtureId)
                throw new InvalidOperationException(
                    $"{nameof(ProcessManagerCommandExecutorDecorator)} can only be used with a single fixture!");
            fixtureId = command.FixtureId;

            try
            {
                RehydrateProcessManagersOnce();
                // The unit of work collects events queued into it while open; GetLatestEvents
                // reads them after each round of execution.
                using (var uow = new UnitOfWork(repository, fixtureId))
                {
                    commandExecutor.Execute(command);

                    var events = uow.GetLatestEvents();

                    while (events.Any())
                    {
                        // Clearing before feeding makes the next round contain only events raised
                        // by the resulting commands. Without it, the same events would be fed
                        // again and the loop would never end.
                        uow.ClearLatestEvents();

                        foreach (var processManager in processManagers)
                            processManager.Feed(events.AsEnumerable(), resultingCommand =>
                            {
                                // Follow-up commands inherit the triggering command's correlation
                                // id.
                                resultingCommand.CorrelationId = command.CorrelationId;
                                commandExecutor.Execute(resultingCommand);
                            });

                        events = uow.GetLatestEvents();
                    }

                    // Commit runs only after the loop drains. An exception anywhere earlier skips
                    // it.
                    uow.Commit();
                }
            }
            catch
            {
                // Resets the managers from the persisted stream, dropping state they built from
                // events that were never committed. This also runs if the first rehydration itself
                // failed.
                RehydrateProcessManagers();
                throw;
            }
        }

        private void RehydrateProcessManagersOnce()
        {
            // The flag is set only after a successful rehydration, so a failed first attempt is
            // retried on the next call.
            if (processManagersRehydrated) return;
            RehydrateProcessManagers();
            processManagersRehydrated = true;
        }

        private void RehydrateProcessManagers()
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(null, nameof(RehydrateProcessManagers))))
            {
                Logger.Info("Rehydrating process managers. FixtureId: {0}", fixtureId);

                // With no stored stream the managers are reset to an empty history.
                var persistedEventStream = eventStore.Load(fixtureId) ?? new Event[0];
                processManagers.ForEach(x => x.Reset(persistedEventStream.AsEnumerable()));
            }
        }
    }
}
