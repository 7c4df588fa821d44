/*
 * Clears the fixture's interruption once play continues. On each IGameProceedEvent it sends a
 * SetInterruptionCommand with a null InterruptionType, but only if the setup currently holds an
 * interruption type. Nothing is sent while the shared value is rebootstrapping.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.Interruption;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;

public class InterruptionProcessManager(
    ICommandSender commandSender,
    ISharedActionAggregator actionLogAggregator) : ProcessManagerBase(commandSender, actionLogAggregator)
{
    protected override void RegisterEvents(Dispatcher dispatcher)
    {
        base.RegisterEvents(dispatcher);
        dispatcher.Register<IGameProceedEvent>(this, HandleGameProceedEvent);
    }

    private void HandleGameProceedEvent(IGameProceedEvent @event)
    {
        if (!SharedValue.Setup.InterruptionType.HasValue)
        {
            return;
        }
        
        // The command names this class as its user and carries the triggering event's correlation
        // id.
        SendPendingCommand(null, _ => new SetInterruptionCommand
        {
            Id = Guid.NewGuid(),
            FixtureId = @event.FixtureId,
            UserId = nameof(InterruptionProcessManager),
            CorrelationId = @event.Metadata.CorrelationId,

            InterruptionType = null,
        });
    }
}
