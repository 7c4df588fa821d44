/*
 * Marks the normal end of a game. The game time is taken from the last period's end time, and the
 * UTC end time is stored and serialized. The container holds no actions, so it is always complete
 * and its master action id is 0.
 */
using QuadeTra.LiveStats.Core;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public class GameEndContainerViewModel : ActionContainerViewModel
{
    public override ContainerType Type => ContainerType.GameEnd;
    public override InGameTimeViewModel GameTime { get; }

    protected override int GetMasterActionId()
    {
        return 0;
    }

    public override bool IsComplete => true;

    [DataMember(IsRequired = false, Name = "endTimeUtc")]
    public DateTime EndTimeUtc { get; }

    public GameEndContainerViewModel(PeriodViewModel lastPeriod, DateTime endTimeUcTime)
    {
        // Checked before lastPeriod is dereferenced on the next line.
        Guard.ArgumentNotNull(lastPeriod, nameof(lastPeriod));
        GameTime = lastPeriod.GetEndTime();
        EndTimeUtc = endTimeUcTime;
    }
}
