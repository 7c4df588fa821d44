/*
 * Records a corner awarded to one team, with a pitch location, details of how it was taken, a
 * confirmation flag and a flag for completion by a later action. The constructor sets only the
 * team; the rest is filled in afterwards.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public class Corner : GameAction, IContainerMasterAction, IConfirmable, ITakeable, ICompletableByAction
{
    [DataMember(Name = "isConfirmed", IsRequired = false)]
    public bool IsConfirmed { get; set; }

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "takenDetails", IsRequired = false)]
    public TakenDetails TakenDetails { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = false)]
    public Location PitchLocation { get; set; }

    [DataMember(Name = "isCompletedByAction", IsRequired = true)]
    public bool IsCompletedByAction { get; set; }

    public Corner(int id, GameTime gameTime, TeamId team) : base(id, gameTime)
    {
        this.TeamId = team;
    }

    /// <summary>
    /// This is an explicit implementation, so it is reached only through an IContainerMasterAction
    /// reference, and each call builds a new CornerContainer.
    /// </summary>
    ActionContainer IContainerMasterAction.WrapInContainer() => new CornerContainer(this);
}
