/*
 * Base for process managers that react to aggregator events by sending commands. The constructor
 * subscribes to the start of bootstrapping and then calls Initialize and RegisterEvents. Each
 * bootstrapping start fetches that fixture's shared value and calls Initialize again, so
 * per-fixture state is reset there.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.DataContracts.Events;
using EventArgs = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs.BaseEventArgs;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;

public abstract class ProcessManagerBase : IProcessManager
{
    private readonly ISharedActionAggregator _actionLogAggregator;
    private readonly ICommandSender _commandSender;
    /// <summary>
    /// This stays null until the first bootstrapping start assigns it.
    /// </summary>
    protected ISharedActionValue SharedValue = null!;

    protected ProcessManagerBase(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
    {
        _commandSender = commandSender;
        _actionLogAggregator = actionLogAggregator;
        _actionLogAggregator.BootstrappingStarted += HandleBootstrappingStarted;

        // Initialize and RegisterEvents are virtual and are called from this constructor, so
        // overrides run before any derived constructor body.
        Setup();
    }

    protected virtual void Initialize()
    {
    }

    protected virtual void RegisterEvents(Dispatcher dispatcher)
    {
    }

    public void SendPendingCommand(EventArgs? args, Func<EventArgs?, LiveStats.DataContracts.Commands.Command?> getCommand)
    {
        // During rebootstrapping the factory is not invoked at all, so replayed events do not
        // resend commands. A null command is skipped.
        if (SharedValue.IsRebootstrapping)
        {
            return;
        }

        LiveStats.DataContracts.Commands.Command? command = getCommand.Invoke(args);
        if (command != null)
        {
            _commandSender.SendAndWait(command);
        }
    }

    private void Setup()
    {
        Initialize();

        RegisterEvents(_actionLogAggregator.EventDispatcher);
    }
    
    private void HandleBootstrappingStarted(BootstrappingStatusEventArgs e)
    {
        SharedValue = _actionLogAggregator.GetSharedValue(e.FixtureId);
        Initialize();
    }
}
