using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FightingFoul;

/// <summary>
/// A fight involving players of both teams, with the free throws each team is to shoot.
/// </summary>
[DataContract]
public sealed class FightingFoulViewModel : ActionViewModel, IContainerMasterAction, IConfirmableAction, IHoldable
{
    [DataMember(IsRequired = true, Name = "team1Fighters")]
    public List<FightingPerson> Team1Fighters { get; private set; } = new();

    [DataMember(IsRequired = true, Name = "team2Fighters")]
    public List<FightingPerson> Team2Fighters { get; private set; } = new();

    [DataMember(IsRequired = true, Name = "team1TotalFreeThrowsToBeShot")]
    public int Team1TotalFreeThrowsToBeShot { get; set; }

    [DataMember(IsRequired = true, Name = "team2TotalFreeThrowsToBeShot")]
    public int Team2TotalFreeThrowsToBeShot { get; set; }

    /// <summary>
    /// Indicates whether the event is currently in a pending state, meaning it has not been finalized or confirmed
    /// </summary>
    [DataMember(IsRequired = false, Name = "isOnHold")]
    public bool IsOnHold { get; set; }

    /// <summary>
    /// Indicates whether the event has been finalized and applied to the scoreboard and play-by-play.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isConfirmed")]
    public bool IsConfirmed { get; set; }

    /// <summary>
    /// Fighters and free throw totals start empty and zero and are filled in after construction.
    /// </summary>
    public FightingFoulViewModel(int fightingFoulId, InGameTimeViewModel inGameTimeViewModel) : base(fightingFoulId, inGameTimeViewModel)
    {
    }

    public GameActionContainerViewModel WrapInContainer()
    {
        // Built once and cached in Container, so repeated calls return the same container.
        return Container ??= new FightingFoulContainerViewModel(this);
    }
}
