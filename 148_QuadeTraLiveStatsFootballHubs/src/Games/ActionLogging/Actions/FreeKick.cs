/*
 * Records a free kick for one team with its location, its reason, the players involved, how it was
 * taken and the action that caused it. The causing action is held as an object in memory. Its
 * setter also stores it as CausedByActionId, which is what gets serialized.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public class FreeKick : GameAction, IContainerMasterAction, ITakeable, ICompletableByAction, IEffect
{
    private GameAction causedByAction;
    private Player fouledPlayer;

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "pitchLocation", IsRequired = false)]
    public Location PitchLocation { get; set; }

    [DataMember(Name = "reason", IsRequired = false)]
    public FreeKickReason? Reason { get; set; }

    [DataMember(Name = "committedPlayerId", IsRequired = false)]
    public int? CommittedPlayerId { get; set; }

    /// <summary>
    /// Derived, not stored: true only while the CausedByAction object is set. An instance whose
    /// cause is known only through CausedByActionId reports false.
    /// </summary>
    [DataMember(Name = "isCausedByAction")]
    public bool IsCausedByAction => this.CausedByAction != null;

    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }
    /// <summary>
    /// Excluded from serialization; assigning null also clears CausedByActionId.
    /// </summary>
    [IgnoreDataMember]
    public GameAction CausedByAction
    {
        get => this.causedByAction;
        set
        {
            this.causedByAction = value;
            this.CausedByActionId = this.causedByAction?.Id;
        }
    }

    internal Player FouledPlayer
    {
        get => this.fouledPlayer;
        set
        {
            this.fouledPlayer = value;
            this.CommittedPlayerId = value?.Id;
        }
    }

    [DataMember(Name = "sufferedPlayerId", IsRequired = false)]
    public int? SufferedPlayerId { get; set; }

    [DataMember(Name = "takenDetails", IsRequired = false)]
    public TakenDetails TakenDetails { get; set; }

    [DataMember(Name = "isCompletedByAction", IsRequired = true)]
    public bool IsCompletedByAction { get; set; }

    public FreeKick(int id, GameTime gameTime, TeamId team) : base(id, gameTime)
    {
        this.TeamId = team;
    }

    /// <summary>
    /// Each call creates a new FreeKickContainer wrapping this free kick.
    /// </summary>
    ActionContainer IContainerMasterAction.WrapInContainer() => new FreeKickContainer(this);
}
