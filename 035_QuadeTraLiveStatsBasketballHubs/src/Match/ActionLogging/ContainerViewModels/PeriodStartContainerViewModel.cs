/*
 * Marks the start of a period. It stores the setup time and the ball possession given at
 * construction, and its game time is the period's start time. The container becomes complete once
 * StartTimeUtc is set. As a possession-changing container, it always reports the possession
 * supplied to its constructor.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Core;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public sealed class PeriodStartContainerViewModel : ActionContainerViewModel, IPossessionChangingActionContainer
{
    [DataMember(IsRequired = false, Name = "setupTimeUtc")]
    public DateTime SetupTimeUtc { get; private set; }
    
    [DataMember(IsRequired = false, Name = "startTimeUtc")]
    public DateTime? StartTimeUtc { get; set; }

    public override ContainerType Type => ContainerType.PeriodStart;

    public override InGameTimeViewModel GameTime { get; }
    
    public TeamIdDto BallPossession { get; }
    
    public PeriodStartContainerViewModel(PeriodViewModel period, DateTime setupTimeUtc, TeamIdDto ballPossession)
    {
        Guard.ArgumentNotNull(period, nameof(period));

        GameTime = period.GetStartTime();
        SetupTimeUtc = setupTimeUtc;
        BallPossession = ballPossession;
    }

    protected override int GetMasterActionId()
    {
        return 0;
    }

    public override bool IsComplete => StartTimeUtc != null;

    /// <summary>
    /// Ignores both arguments.
    /// </summary>
    public TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer _, IPossessionChangingActionContainer __)
    {
        return BallPossession;
    }
}
