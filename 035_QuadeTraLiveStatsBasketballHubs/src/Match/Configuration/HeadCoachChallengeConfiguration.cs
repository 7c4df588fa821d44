/*
 * Holds the per-team head coach challenge settings: whether challenges are enabled and the
 * per-team maximum, both fixed at construction with no range checks.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public class HeadCoachChallengeConfiguration
{
    public int MaxHeadCoachChallengesPerTeam { get; }
    public bool HeadCoachChallengeIsEnabled { get; }
    
    public HeadCoachChallengeConfiguration(
        int maxHeadCoachChallengesPerTeam,
        bool headCoachChallengeIsEnabled)
    {
        MaxHeadCoachChallengesPerTeam = maxHeadCoachChallengesPerTeam;
        HeadCoachChallengeIsEnabled = headCoachChallengeIsEnabled;
    }
}
