/*
 * Serializable throw-in action that records the team taking it. The pitch location and taken
 * details are optional, and taken details are filled in later through ITakeable. Wrapping a
 * throw-in for the action log produces a ThrowInContainer around this instance.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public class ThrowIn : GameAction, IContainerMasterAction, ITakeable
{  
    public ThrowIn(int id, GameTime gameTime, TeamId team) : base(id, gameTime)
    {
        TeamId = team;
    }

    /// <summary>
    /// The team performing the action
    /// </summary>
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = false)]
    public Location? PitchLocation { get; set; }

    [DataMember(Name = "takenDetails", IsRequired = false)]
    public TakenDetails? TakenDetails { get; set; }

    /// <summary>
    /// Implemented explicitly, so it is reachable only through an IContainerMasterAction reference.
    /// </summary>
    ActionContainer IContainerMasterAction.WrapInContainer()
    {
        return new ThrowInContainer(this);
    }
}
