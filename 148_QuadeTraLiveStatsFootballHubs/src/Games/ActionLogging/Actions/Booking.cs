/*
 * Records a card shown to one team: the team, the card type, an optional reason, a review record
 * and links to a team member and to another action. Each link is kept twice. Its setter stores the
 * object and copies the object's Id into a nullable id property. Only the ids are written out, and
 * the objects stay in memory.
 */
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

[DataContract]
public class Booking : GameAction, IContainerMasterAction, IConfirmable, IReviewable, IHoldable, ICause
{
    private TeamMember teamMember;
    private GameAction effectAction;

    // IConfirmable
    [DataMember(Name = "isConfirmed", IsRequired = false)]
    public bool IsConfirmed { get; set; }

    // IHoldable
    [DataMember(Name = "isOnHold", IsRequired = false)]
    public bool IsOnHold { get; set; }

    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    // teamMemberId is separate from teamMember so it can be saved.
    [DataMember(Name = "teamMemberId", IsRequired = false)]
    public int? TeamMemberId { get; set; }

    /// <summary>
    /// Setting null clears TeamMemberId as well. Setting TeamMemberId directly leaves this
    /// reference unchanged, so a loaded booking has an id but no object until this is assigned.
    /// </summary>
    internal TeamMember TeamMember
    {
        get => this.teamMember;
        set
        {
            this.teamMember = value;
            this.TeamMemberId = value?.Id;
        }
    }

    [DataMember(Name = "reason", IsRequired = false)]
    public BookingReason? Reason { get; set; }

    [DataMember(Name = "cardType", IsRequired = true)]
    public CardType CardType { get; set; }

    [DataMember(IsRequired = false, Name = "var")]
    public Var Var { get; set; }

    // causal action - the card is a result of an action
    [DataMember(Name = "causedGameActionId", IsRequired = false)]
    public int? EffectActionId { get; set; }
    /// <summary>
    /// Skipped in serialization; EffectActionId, which the setter updates, carries the link
    /// instead, and assigning null clears it.
    /// </summary>
    [IgnoreDataMember]
    public GameAction EffectAction
    {
        get => this.effectAction;
        set
        {
            this.effectAction = value;
            this.EffectActionId = this.effectAction?.Id;
        }
    }

    public Booking(int id, GameTime gameTime, TeamId team, CardType cardType) : base(id, gameTime)
    {
        this.TeamId = team;
        this.CardType = cardType;
    }

    ActionContainer IContainerMasterAction.WrapInContainer() => new BookingContainer(this);
}
