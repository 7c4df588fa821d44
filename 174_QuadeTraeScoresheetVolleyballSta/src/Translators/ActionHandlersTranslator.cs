/*
 * Turns challenge details from the domain model into the qualifier strings defined in
 * ActionQualifierValue. Each method maps one aspect of a challenge (reason, caller, outcome or
 * score change) through a switch and returns Undefined for anything it does not list. Only the
 * score-change mapping needs two inputs, because its result depends on who made the call.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Translators
{
    public static class ActionHandlersTranslator
    {
        /// <summary>
        /// Each listed reason maps to the constant of the same name, so ChallengeReason.Antenna
        /// gives "antenna". Undefined and any unlisted reason both give "undefined".
        /// </summary>
        public static string GetReasonQualifiers(ChallengeReason reason)
        {
            switch (reason)
            {
                case ChallengeReason.Undefined:
                    return DataContracts.ActionQualifierValue.Undefined;
                case ChallengeReason.BlockTouch:
                    return DataContracts.ActionQualifierValue.BlockTouch;
                case ChallengeReason.NetTouch:
                    return DataContracts.ActionQualifierValue.NetTouch;
                case ChallengeReason.ServiceLineFault:
                    return DataContracts.ActionQualifierValue.ServiceLineFault;
                case ChallengeReason.CenterLineFault:
                    return DataContracts.ActionQualifierValue.CenterLineFault;
                case ChallengeReason.Antenna:
                    return DataContracts.ActionQualifierValue.Antenna;
                case ChallengeReason.BallInOut:
                    return DataContracts.ActionQualifierValue.BallInOut;
                case ChallengeReason.FloorTouch:
                    return DataContracts.ActionQualifierValue.FloorTouch;
                default:
                    return DataContracts.ActionQualifierValue.Undefined;
            }
        }

        /// <summary>
        /// Team one and team two callers both map to the same team qualifier; which team called is not
        /// carried by this value.
        /// </summary>
        public static string GetCallerQualifiers(ChallengeCaller caller)
        {
            switch (caller)
            {
                case ChallengeCaller.TeamOne:
                case ChallengeCaller.TeamTwo:
                    return DataContracts.ActionQualifierValue.Team;
                case ChallengeCaller.Referee:
                    return DataContracts.ActionQualifierValue.Referee;
                default:
                    return DataContracts.ActionQualifierValue.Undefined;
            }
        }

        /// <summary>
        /// Outcomes are phrased from the calling team's side: Successful gives teamIsRight,
        /// Unsuccessful gives teamIsWrong, and PictureUnavailable gives inconclusive.
        /// </summary>
        public static string GetOutcomeQualifiers(ChallengeOutcome outcome)
        {
            switch (outcome)
            {
                case ChallengeOutcome.Successful:
                    return DataContracts.ActionQualifierValue.TeamIsRight;
                case ChallengeOutcome.Unsuccessful:
                    return DataContracts.ActionQualifierValue.TeamIsWrong;
                case ChallengeOutcome.PictureUnavailable:
                    return DataContracts.ActionQualifierValue.Inconclusive;
                default:
                    return DataContracts.ActionQualifierValue.Undefined;
            }
        }

        /// <summary>
        /// The score change is expressed relative to the caller, not as home or away. For example,
        /// a point given to team two after a team-one call becomes the opposite-team
        /// qualifier.
        /// </summary>
        public static string GetScoreChangesQualifiers(ChallengeAction challenge)
        {
            // With no point outcome there is no score change, so the method falls through to
            // Undefined. Outcome values not listed in the switch also reach that final return.
            if (challenge.PointOutcome != null)
                switch (challenge.PointOutcome)
                {
                    // Resume keeps the score as it is.
                    case ChallengePointOutcome.Resume:
                        return DataContracts.ActionQualifierValue.ConfirmCurrentScore;
                    case ChallengePointOutcome.TeamOne:
                        // Any caller other than team one, including the referee, counts as
                        // the opposite team here.
                        return challenge.Caller == ChallengeCaller.TeamOne
                            ? DataContracts.ActionQualifierValue.AssignScoreToRequestingTeam
                            : DataContracts.ActionQualifierValue.AssignScoreToOppositeTeam;
                    // This mirrors the team-one case: a call by team one or the referee gives the
                    // opposite-team value.
                    case ChallengePointOutcome.TeamTwo:
                        return challenge.Caller == ChallengeCaller.TeamTwo
                            ? DataContracts.ActionQualifierValue.AssignScoreToRequestingTeam
                            : DataContracts.ActionQualifierValue.AssignScoreToOppositeTeam;
                    // The domain and contract names differ here: ReverseDecision gives
                    // reverseLastPoint and ReplayPoint gives cancelLastPoint.
                    case ChallengePointOutcome.ReverseDecision:
                        return DataContracts.ActionQualifierValue.ReverseLastPoint;
                    case ChallengePointOutcome.ReplayPoint:
                        return DataContracts.ActionQualifierValue.CancelLastPoint;
                }
            return DataContracts.ActionQualifierValue.Undefined;
        }
    }
}
