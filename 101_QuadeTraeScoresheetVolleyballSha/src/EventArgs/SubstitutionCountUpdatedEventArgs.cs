/*
 * Carries both teams' substitution counts, team one first, in the same shape as
 * ChallengeCountUpdatedEventArgs; both counts are read-only once built.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class SubstitutionCountUpdatedEventArgs : BaseEventArgs
{
    public int TeamOneSubstitutionCount { get; }
    public int TeamTwoSubstitutionCount { get; }

    public SubstitutionCountUpdatedEventArgs(BaseEventArgs baseEventArgs, int teamOneSubstitutionCount, int teamTwoSubstitutionCount)
        : base(baseEventArgs)
    {
        TeamOneSubstitutionCount = teamOneSubstitutionCount;
        TeamTwoSubstitutionCount = teamTwoSubstitutionCount;
    }
}
