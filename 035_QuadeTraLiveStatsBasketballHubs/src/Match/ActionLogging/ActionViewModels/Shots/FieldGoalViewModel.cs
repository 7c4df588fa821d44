/*
 * Models a field goal attempt whose shot type and points come from its location's scoring value
 * and its success flag.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;

[DataContract]
public sealed class FieldGoalViewModel : ScoringActionViewModel, IContainerMasterAction
{
    /// <summary>
    /// Any ScoringPoints value other than Two counts as a three-pointer, and FieldLocation must be
    /// set before this is read.
    /// </summary>
    internal ShotType ShotType => FieldLocation.ScoringPoints == ScoringPointsDto.Two
        ? ShotType.TwoPoints
        : ShotType.ThreePoints;

    /// <summary>
    /// A made shot from a Two location yields 2, a made shot from any other location yields 3, and
    /// a miss yields 0.
    /// </summary>
    internal int PointsMade => !Succeeded ? 0 : ShotType == ShotType.ThreePoints ? 3 : 2;

    [DataMember(IsRequired = true, Name = "subtype")]
    public FieldGoalSubtype Subtype { get; set; }
    [DataMember(IsRequired = true, Name = "isFastBreak")]
    public bool IsFastBreak { get; set; }

    /// <summary>
    /// Overrides the base member so the location is required in the data contract.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fieldLocation")]
    public override ActionPositionViewModel FieldLocation { get; set; }

    public FieldGoalViewModel()
    {
    }

    public FieldGoalViewModel(int shotId, InGameTimeViewModel gameTime, ActionPositionViewModel location,
        TeamIdDto teamId, bool succeeded) : base(shotId, gameTime, succeeded)
    {
        FieldLocation = location;
        TeamId = teamId;
    }

    public GameActionContainerViewModel WrapInContainer()
    {
        return new ShotContainerViewModel { Shot = this };
    }
}
