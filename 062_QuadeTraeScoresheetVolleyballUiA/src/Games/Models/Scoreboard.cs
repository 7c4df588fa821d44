/*
 * Live score snapshot: results of the sets already ended, the current set's number, state and
 * scores, the winner once one exists, and per-team substitution and challenge counts.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public class Scoreboard
{
    [DataMember(Name = "endedGamesets")]
    public GamesetScoreResult[] EndedGamesets { get; set; }

    [DataMember(Name = "currentGamesetNumber")]
    public int CurrentGamesetNumber { get; set; }

    [DataMember(Name = "currentGamesetState")]
    public GamesetState CurrentGamesetState { get; set; }

    [DataMember(Name = "currentTeamOneScore")]
    public int CurrentTeamOneScore { get; set; }

    [DataMember(Name = "currentTeamTwoScore")]
    public int CurrentTeamTwoScore { get; set; }

    /// <summary>
    /// Nullable, so no winner is reported until one is assigned.
    /// </summary>
    [DataMember(Name = "currentWinner")]
    public TeamId? CurrentWinner { get; set; }

    [DataMember(Name = "teamOneSubstitutionCount")]
    public int TeamOneSubstitutionCount { get; set; }

    [DataMember(Name = "teamTwoSubstitutionCount")]
    public int TeamTwoSubstitutionCount { get; set; }
    
    [DataMember(Name = "teamOneChallengeCount")]
    public int TeamOneChallengeCount { get; set; }
    
    [DataMember(Name = "teamTwoChallengeCount")]
    public int TeamTwoChallengeCount { get; set; }

    /// <summary>
    /// Starts EndedGamesets as an empty array so a fresh scoreboard serializes an empty list of
    /// ended sets instead of null.
    /// </summary>
    public Scoreboard()
    {
        EndedGamesets = [];
    }
}
