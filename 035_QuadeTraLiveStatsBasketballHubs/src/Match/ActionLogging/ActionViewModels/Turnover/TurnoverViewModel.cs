/*
 * Records a turnover, with its team and location either given directly or taken from the foul that
 * caused it, and wraps itself in a new turnover container on request.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;

[DataContract]
public class TurnoverViewModel : ActionViewModel, IContainerMasterAction
{
    [DataMember(IsRequired = true, Name = "subtype")]
    public TurnoverSubtype Subtype { get; set; }

    public TurnoverViewModel()
    {
    }

    public TurnoverViewModel(int turnoverId, InGameTimeViewModel inGameTimeViewModel,
        ActionPositionViewModel location, TeamIdDto teamId) : base(turnoverId, inGameTimeViewModel)
    {
        TeamId = teamId;
        FieldLocation = location;
    }

    /// <summary>
    /// Assigns the foul's InGameTime and FieldLocation directly instead of through Copy, and keeps
    /// the foul's own team rather than its opponent.
    /// </summary>
    public TurnoverViewModel(int turnoverId, FoulViewModel foul) : base(turnoverId, foul.InGameTime)
    {
        TeamId = foul.TeamId;
        FieldLocation = foul.FieldLocation;
    }

    public GameActionContainerViewModel WrapInContainer()
    {
        return new TurnoverContainerViewModel { Turnover = this };
    }
}
