/*
 * Marks the end of a period. The end time is fixed at construction, so completion waits only for
 * ConfirmTimeUtc to be set.
 */
using QuadeTra.LiveStats.Core;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public class PeriodEndContainerViewModel : ActionContainerViewModel
{
    public override ContainerType Type => ContainerType.PeriodEnd;
    public override InGameTimeViewModel GameTime { get; }

    protected override int GetMasterActionId()
    {
        return 0;
    }

    public override bool IsComplete => EndTimeUtc.HasValue && ConfirmTimeUtc.HasValue;

    [DataMember(IsRequired = false, Name = "endTimeUtc")]
    public DateTime? EndTimeUtc { get; }

    [DataMember(IsRequired = false, Name = "confirmTimeUtc")]
    public DateTime? ConfirmTimeUtc { get; set; }

    internal PeriodEndContainerViewModel(PeriodViewModel period, TimeSpan? gameTime, DateTime actualTimeUtc)
    {
        Guard.ArgumentNotNull(period, nameof(period));
        // Otherwise the period converts the supplied clock time into a game time.
        GameTime = gameTime is not null ? period.GetGameTime(gameTime) : period.GetEndTime(); // Duplicated period end does not have game time
        EndTimeUtc = actualTimeUtc;
    }
}
