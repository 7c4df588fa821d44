/*
 * Base for containers that score. Subclasses supply the score change, the rebound need and whether
 * the shot was blocked. This class keeps the running team scores and the optional assist and
 * rebound actions. UpdateScores adds the change to the previous container's totals. Score is an
 * immutable per-team pair with subtraction.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Assist;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Rebound;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
public abstract class ScoringActionContainerViewModel : GameActionContainerViewModel
{
    internal abstract Score GetScoreChange();
    
    [DataMember(IsRequired = true, Name = "team1Score")]
    public int Team1Score { get; set; }
    
    [DataMember(IsRequired = true, Name = "team2Score")]
    public int Team2Score { get; set; }
    
    private AssistViewModel? _assist;
    [DataMember(IsRequired = false, Name = "assist")]
    public AssistViewModel? Assist
    {
        get => _assist;
        set => SetMemberAction(out _assist, value);
    }

    private ReboundViewModel? _rebound;
    [DataMember(IsRequired = false, Name = "rebound")]
    public ReboundViewModel? Rebound
    {
        get => _rebound;
        set => SetMemberAction(out _rebound, value);
    }

    internal abstract bool NeedsRebound();
    internal abstract bool IsShotBlocked { get; }
    
    /// <summary>
    /// True when any of the three reasons applies.
    /// </summary>
    internal bool IsNoReboundAllowed => IsNoReboundAllowedByTurnover || IsNoReboundAllowedByLastShotAndTime || IsNoReboundAllowedByNextAction;

    /// <summary>
    /// Only the turnover reason is serialized. The other two are internal.
    /// </summary>
    [DataMember(IsRequired = true, Name = "isNoReboundAllowedByTurnover")]
    public bool IsNoReboundAllowedByTurnover { get; set; }

    internal bool IsNoReboundAllowedByLastShotAndTime { get; set; }
    internal bool IsNoReboundAllowedByNextAction { get; set; }

    internal Score GetScore()
    {
        return new Score(Team1Score, Team2Score);
    }

    /// <summary>
    /// Can be called twice during processing:
    /// 1. Before the model gets put on the stack - so it won't search any other containers in the stack. 
    /// 2. After it has been put on the stack, when we processed the entire stack.
    /// </summary>
    internal void UpdateScores(ScoringActionContainerViewModel? previousScoringContainer)
    {
        // Totals are rebuilt from the change on every call, so a repeated call with the same
        // previous container gives the same result. For example, a change of (0,2) with a previous
        // score of (10,8) gives (10,10). With no previous container, the score is just (0,2).
        var scoreChange = GetScoreChange();
        Team1Score = scoreChange.Score1;
        Team2Score = scoreChange.Score2;
        if (previousScoringContainer is not null)
        {
            Team1Score += previousScoringContainer.Team1Score;
            Team2Score += previousScoringContainer.Team2Score;
        }
    }

    /// <summary>
    /// Handles only the assist and rebound, matched by reference, and returns false for any other
    /// action.
    /// </summary>
    internal override bool RemoveAction(ActionViewModel action)
    {
        if (ReferenceEquals(_assist, action))
        {
            _assist = null;
        }
        else if (ReferenceEquals(_rebound, action))
        {
            _rebound = null;
        }
        else
        {
            return false;
        }

        return true;
    }
}

internal struct Score
{
    public static Score Empty => new(0, 0);
    
    public int Score1 { get; }
    public int Score2 { get; }

    public Score(int score1, int score2)
    {
        Score1 = score1;
        Score2 = score2;
    }

    public Score(int pointsMade, TeamIdDto team)
    {
        // The points go to the matching team. For example, 3 and Team2 gives (0,3), while
        // Unspecified gives (0,0).
        Score1 = team == TeamIdDto.Team1 ? pointsMade : 0;
        Score2 = team == TeamIdDto.Team2 ? pointsMade : 0;
    }

    public bool IsEmpty => Score1 == 0 && Score2 == 0;

    /// <summary>
    /// Subtracts each team's score separately. For example, (12,10) minus (10,10) gives (2,0).
    /// </summary>
    public static Score operator -(Score left, Score right)
    {
        return new Score(left.Score1 - right.Score1, left.Score2 - right.Score2);
    }
}
