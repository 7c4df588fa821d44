/*
 * Holds a fixed array of challenge slots. AddChallenge places a new challenge in the first slot
 * that is both empty and not completed.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Actions.HeadCoachChallenges;

public sealed class HeadCoachChallengesInfo
{
    public required HeadCoachChallengeBox[] Challenges { get; init; }

    public void AddChallenge(HeadCoachChallengeBox challenge)
    {
        for (var i = 0; i < Challenges.Length; i++)
        {
            if (Challenges[i].IsEmpty && !Challenges[i].IsCompleted)
            {
                Challenges[i] = challenge;
                // If every slot is filled or completed, the challenge is not stored.
                return;
            }
        }
    }
}
