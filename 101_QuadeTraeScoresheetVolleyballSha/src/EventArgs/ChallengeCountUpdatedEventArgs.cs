/*
 * Carries both teams' challenge counts after a change; ChallengeEventHandler raises it with 0 and
 * 0 when a set resets them.
 */
namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;

public class ChallengeCountUpdatedEventArgs : BaseEventArgs
{
    public int TeamOneChallengeCount { get; }
    public int TeamTwoChallengeCount { get; }

    public ChallengeCountUpdatedEventArgs(BaseEventArgs baseEventArgs, int teamOneChallengeCount, int teamTwoChallengeCount)
        : base(baseEventArgs)
    {
        TeamOneChallengeCount = teamOneChallengeCount;
        TeamTwoChallengeCount = teamTwoChallengeCount;
    }
}
