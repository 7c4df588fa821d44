/*
 * Collects translated play-by-play actions in the order they are added. It keeps a running score
 * and a goal count per player up to the latest action. Because the score and counts only reflect
 * actions added so far, the order of AddAction calls decides what each later lookup sees.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;
using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport;

public sealed class PlayByPlayContext
{
    private readonly List<PlayByPlayAction> _playByPlayActions;
    private readonly Dictionary<int, int> _scoredGoalByPlayers;
    
    public PlayByPlayContext(string fixtureId)
    {
        _playByPlayActions = new List<PlayByPlayAction>();
        _scoredGoalByPlayers = new Dictionary<int, int>();
        CurrentScore = new Stats();
        FixtureId = fixtureId;
    }

    public string FixtureId { get; }
    public bool FirstGoalHappened { get; private set; }
    public Stats CurrentScore { get; private set; }
    public IReadOnlyList<PlayByPlayAction> PlayByPlayActions => _playByPlayActions;

    public void AddAction(PlayByPlayAction action)
    {
        _playByPlayActions.Add(action);

        // Any score-changing action sets FirstGoalHappened and replaces CurrentScore with a new
        // Stats built from the action's after-score values.
        if (action is IScoreChangingAction scoreChangingAction)
        {
            FirstGoalHappened = true;
            CurrentScore = new Stats(scoreChangingAction.ScoreAfterAction.TeamOneStats,
                                     scoreChangingAction.ScoreAfterAction.TeamTwoStats);
        }

        // Only regular goals with a known scorer count toward a player's tally. Other
        // score-changing actions move the score but credit no player.
        if (action is RegularGoalAction { Scorer: not null } regularGoalAction)
        {
            IncreaseGoalsForPlayer(regularGoalAction.Scorer.Id);
        }
    }

    /// <summary>
    /// Returns 0 for a player with no recorded goals.
    /// </summary>
    public int GetGoalsForPlayer(int playerId) => _scoredGoalByPlayers.GetValueOrDefault(playerId, 0);

    /// <summary>
    /// For example, player 7's first goal stores 0 + 1 = 1, and a second goal stores 2.
    /// </summary>
    private void IncreaseGoalsForPlayer(int playerId) => _scoredGoalByPlayers[playerId] = GetGoalsForPlayer(playerId) + 1;
    
}
