/*
 * Per-fixture state for GameEventsAggregator. StartRebootstrapping clears both fields before
 * calling the base, so replayed events rebuild them from a blank state.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer.RemoteStorage
{
    public class GameValue : AggregatedValueBase
    {
        public PeriodInfoDto LastCompletedPerion { get; set; }

        public bool IsGameFinilized { get; set; }

        public override void StartRebootstrapping()
        {
            LastCompletedPerion = null;
            IsGameFinilized = false;
            base.StartRebootstrapping();
        }
    }
}
