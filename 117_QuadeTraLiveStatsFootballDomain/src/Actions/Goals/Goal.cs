/*
 * A goal credited to a team. It holds the scorer, assisters, net section and location within it,
 * body part, description, an optional VAR review, and a link to an action it caused. The
 * constructor goes through SetTeam, so the credited team is set in one place.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.Goals;

internal class Goal : GameActionWithLocation, IConfirmable, IReviewable, IContainsPlayer, ICause
{
    private Team goalForTeam;

    public override Team Team => goalForTeam;

    public TeamPlayer Scorer { get; set; }

    /// <summary>
    /// Decided by comparing the scorer's team object with the credited team; false while no scorer
    /// is set.
    /// </summary>
    public bool IsOwnGoal => Scorer != null && Scorer.Team == goalForTeam;

    public bool IsConfirmed { get; set; }
    public GoalNetSection? GoalNetSection { get; set; }
    public Location LocationWithinGoalNetSection { get; set; }

    public GoalScoringBodyPart? GoalScoringBodyPart { get; set; }
    public GoalAssist GoalAssist { get; set; }
    public TeamPlayer AssistedBy { get; set; }
    public TeamPlayer SecondAssistBy { get; set; }
    public string Description { get; set; }
    public VarAction Var { get; set; }

    public Goal(int id, GameTime gameTime, Team team) : base(id, gameTime)
    {
        SetTeam(team);
    }

    public void SetTeam(Team team)
    {
        goalForTeam = team;
    }

    /// <summary>
    /// Only the scorer and the first assister are matched here; SecondAssistBy is not checked.
    /// </summary>
    public bool ContainsPlayer(TeamId teamId, int playerId)
    {
        // With a missing scorer the null-conditional yields null, which never equals a TeamId or
        // an int, so the check falls through.
        if (Scorer?.Team.Id == teamId && Scorer?.PlayerId == playerId)
            return true;

        if (AssistedBy?.Team.Id == teamId && AssistedBy?.PlayerId == playerId)
            return true;

        return false;
    }

    public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
    {
        return CreateDeleteEvent<GoalDeletedEvent>(fixtureId, deletedTimeUtc);
    }

    /// <summary>
    /// True once EffectedAction has been linked.
    /// </summary>
    public bool IsCause => EffectedAction != null;

    /// <returns>The effected game action</returns>
    public IEffect? EffectedAction { get; set; }
}
