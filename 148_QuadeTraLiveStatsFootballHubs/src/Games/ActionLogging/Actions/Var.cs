/*
 * Serializable video-review action whose outcome, team, reason and reviewed action id are all
 * optional. It can be confirmed or placed on hold through its flags. When wrapped for the action
 * log, it goes into a VarContainer around this instance.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
[SuppressMessage("ReSharper", "RedundantNameQualifier")]
public class Var : GameAction, IContainerMasterAction, IConfirmable, IHoldable
{
    /// <summary>
    /// True for every outcome except ActionOverturned, including when no outcome has been set yet
    /// (null).
    /// </summary>
    internal bool ActionStands => Outcome is not VarOutcome.ActionOverturned;

    public Var(int id, GameTime gameTime) : base(id, gameTime)
    {
    }

    [DataMember(IsRequired = false, Name="outcome")]
    public VarOutcome? Outcome { get; set; }
    
    [DataMember(IsRequired = false, Name="teamId")]
    public TeamId? TeamId { get; set; }
    
    [DataMember(IsRequired = false, Name="reason")]
    public VarReason? Reason { get; set; }
    
    /// <summary>
    /// Id of another logged action under review. Null when the review is not tied to one.
    /// </summary>
    [DataMember (Name ="actionUnderReviewId", IsRequired = false)]
    public int? ActionUnderReviewId { get; set; }
    
    [DataMember(Name="isConfirmed", IsRequired = false)]
    public bool IsConfirmed { get; set; }
    
    [DataMember(Name = "isOnHold", IsRequired = false)]
    public bool IsOnHold { get; set; }

    ActionContainer IContainerMasterAction.WrapInContainer()
    {
        return new VarContainer(this);
    }
}
