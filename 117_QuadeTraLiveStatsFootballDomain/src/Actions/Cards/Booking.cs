/*
 * A booking is a card shown to one team member. It can be confirmed, reviewed by VAR, put on hold,
 * and linked to an action it caused. The team is set in the constructor and in SetTeam, and both
 * reject null. RecalculatedCardType starts equal to the initial card type, and only the
 * recalculated type feeds the ejection and caution flags. The overturned state comes from the
 * attached VarAction.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Cards;

internal class Booking : GameAction, IConfirmable, IReviewable, IContainsPlayer, IContainsTeamMember, IHoldable, ICause
{
    /// <summary>
    /// Kept in a field so SetTeam can replace it while Team stays read-only for callers.
    /// </summary>
    private Team team;
    public override Team Team => team;
    public int? TeamMemberId { get; set; }
    public BookingReason? Reason { get; set; }
    public CardType InitialCardType { get; set; }
    public CardType RecalculatedCardType { get; set; }
    public bool IsConfirmed { get; set; }
    /// <summary>
    /// Without an attached review, a booking is never overturned.
    /// </summary>
    public bool IsOverturned => Var != null && Var.IsOverturned;
    public bool IsOnHold { get; set; }

    /// <summary>
    /// Ejection does not need confirmation, but caution does. For example, a SecondYellow that is
    /// unconfirmed and has no Var still gives IsEjection true, while an unconfirmed Yellow gives
    /// IsCaution false.
    /// </summary>
    public bool IsEjection => RecalculatedCardType is CardType.Red or CardType.SecondYellow
                              && !IsOverturned;

    public bool IsCaution => RecalculatedCardType == CardType.Yellow && IsConfirmed
                                                                    && !IsOverturned;
    public VarAction Var { get; set; }
    public IEffect? EffectedAction { get; set; }

    public Booking(int id, GameTime gameTime, Team team, CardType initialCardType) : base(id, gameTime)
    {
        Guard.ArgumentNotNull(team, nameof(team));

        this.team = team;
        InitialCardType = initialCardType;
        RecalculatedCardType = initialCardType;
    }

    public void SetTeam(Team newTeam)
    {
        Guard.ArgumentNotNull(newTeam, nameof(newTeam));
        team = newTeam;
    }

    public bool ContainsPlayer(TeamId teamId, int playerId)
    {
        return ContainsTeamMember(teamId, playerId);
    }

    public bool ContainsTeamMember(TeamId teamId, int teamMemberId)
    {
        // A null TeamMemberId never equals an int, so a booking with no member matches nobody.
        return Team.Id == teamId && TeamMemberId == teamMemberId;
    }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        return CreateDeleteEvent<BookingDeletedEvent>(fixtureId, deletedTimeUtc);
    }

    /// <summary>
    /// True once EffectedAction has been linked.
    /// </summary>
    public bool IsCaused => EffectedAction != null;
}
