/*
 * Wraps a head coach's challenge as a game action and turns it into a sentence for display. The
 * constructor copies the challenge's outcome and subtype from the model. GetDisplayString maps
 * each of these nullable values to a localized resource string and uses an empty string for null
 * or unlisted values. It then joins the two strings into a fixed English template. The text is the
 * same for every gameType.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions;

public sealed class HeadCoachChallenge : GameAction
{
    public HeadCoachChallenge(HeadCoachChallengeModel headCoachChallenge)
        : base(headCoachChallenge)
    {
        Outcome = headCoachChallenge.Outcome;
        SubType = headCoachChallenge.SubType;
    }

    public HeadCoachChallengeOutcome? Outcome { get; set; }

    public HeadCoachChallengeSubType? SubType { get; set; }

    public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
    {
        // Two cases do not follow the naming pattern: FreeThrowShooter uses the general FreeThrow
        // resource, and Possession uses the possession-before-foul text.
        var subType = SubType switch
        {
            HeadCoachChallengeSubType.FreeThrowShooter => Resources.FreeThrow,
            HeadCoachChallengeSubType.Foul => Resources.HeadCoachChallengeTypeFoul,
            HeadCoachChallengeSubType.TwoPoints => Resources.HeadCoachChallengeTypeTwoPoints,
            HeadCoachChallengeSubType.OutOfBounds => Resources.HeadCoachChallengeTypeOutOfBounds,
            HeadCoachChallengeSubType.ThreePoints => Resources.HeadCoachChallengeTypeThreePoints,
            HeadCoachChallengeSubType.GameOrShotClock => Resources.HeadCoachChallengeTypeGameOrShotClock,
            HeadCoachChallengeSubType.InvolvementInActOfViolence => Resources.HeadCoachChallengeTypeInvolvementInActOfViolence,
            HeadCoachChallengeSubType.GoalTendingOrBasketInterference => Resources.HeadCoachChallengeTypeGoalTendingOrBasketInterference,
            HeadCoachChallengeSubType.Possession => Resources.HeadCoachChallengeTypePossessionBeforeFoul,
            HeadCoachChallengeSubType.BackcourtViolation => Resources.HeadCoachChallengeTypeBackcourtViolation,
            _ => string.Empty,
        };

        var outcome = Outcome switch
        {
            HeadCoachChallengeOutcome.Unsuccessful => Resources.HeadCoachChallengeOutcomeUnsuccessful,
            HeadCoachChallengeOutcome.Successful => Resources.HeadCoachChallengeOutcomeSuccessful,
            _ => string.Empty,
        };

        // The leading phrase and " is " are literal text, not resources. If both values are null,
        // each slot is empty, giving "Head Coach's Challenge for  is " with two spaces after
        // "for".
        return "Head Coach's Challenge for " + subType + " is " + outcome;
    }
}
