using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Translators
{
    /// <summary>
    /// Maps scoresheet challenge enums to the qualifier strings of the live feed. Unknown enum
    /// values fall back to the undefined qualifier rather than throwing.
    /// </summary>
    public static class ActionHandlersTranslator
    {
        /// <summary>
        /// Every reason not listed, including values added to the enum later, yields the undefined
        /// qualifier.
        /// </summary>
        public static string GetReasonQualifiers(ChallengeReason reason)
        {
            switch (reason)
            {
                case ChallengeReason.Undefined:
                    return DataContracts.ActionQualifierValue.Undefined;
                case ChallengeReason.Block:
                    return DataContracts.ActionQualifierValue.BlockTouch;
                case ChallengeReason.Net:
                    return DataContracts.ActionQualifierValue.NetTouch;
                case ChallengeReason.ServiceLine:
                    return DataContracts.ActionQualifierValue.ServiceLineFault;
                case ChallengeReason.CenterLine:
                    return DataContracts.ActionQualifierValue.CenterLineFault;
                case ChallengeReason.Antenna:
                    return DataContracts.ActionQualifierValue.Antenna;
                case ChallengeReason.Out:
                    return DataContracts.ActionQualifierValue.BallInOut;
                case ChallengeReason.Floor:
                    return DataContracts.ActionQualifierValue.FloorTouch;
                default:
                    return DataContracts.ActionQualifierValue.Undefined;
            }
        }

        /// <summary>
        /// Home and away callers both map to the same team qualifier; which team called is not
        /// carried by this value.
        /// </summary>
        public static string GetCallerQualifiers(ChallengeCaller caller)
        {
            switch (caller)
            {
                case ChallengeCaller.HomeTeam:
                case ChallengeCaller.AwayTeam:
                    return DataContracts.ActionQualifierValue.Team;
                case ChallengeCaller.Referee:
                    return DataContracts.ActionQualifierValue.Referee;
                default:
                    return DataContracts.ActionQualifierValue.Undefined;
            }
        }

        public static string GetOutcomeQualifiers(ChallengeOutcome outcome)
        {
            switch (outcome)
            {
                case ChallengeOutcome.TeamIsRight:
                    return DataContracts.ActionQualifierValue.TeamIsRight;
                case ChallengeOutcome.TeamIsWrong:
                    return DataContracts.ActionQualifierValue.TeamIsWrong;
                case ChallengeOutcome.Inconclusive:
                    return DataContracts.ActionQualifierValue.Inconclusive;
                default:
                    return DataContracts.ActionQualifierValue.Undefined;
            }
        }

        /// <summary>
        /// The score change is expressed relative to the caller, not as home or away. For example,
        /// a point given to the away team after a home-team call becomes the opposite-team
        /// qualifier.
        /// </summary>
        public static string GetScoreChangesQualifiers(ChallengeAction challenge)
        {
            // A null point outcome, or any outcome not listed below, yields the undefined
            // qualifier.
            if (challenge.PointOutcome != null)
                switch (challenge.PointOutcome)
                {
                    case ChallengePointOutcome.Confirmed:
                        return DataContracts.ActionQualifierValue.ConfirmCurrentScore;
                    case ChallengePointOutcome.HomeTeam:
                        // Any caller other than the home team, including the referee, counts as
                        // the opposite team here.
                        return challenge.Caller == ChallengeCaller.HomeTeam
                            ? DataContracts.ActionQualifierValue.AssignScoreToRequestingTeam
                            : DataContracts.ActionQualifierValue.AssignScoreToOppositeTeam;
                    case ChallengePointOutcome.AwayTeam:
                        return challenge.Caller == ChallengeCaller.AwayTeam
                            ? DataContracts.ActionQualifierValue.AssignScoreToRequestingTeam
                            : DataContracts.ActionQualifierValue.AssignScoreToOppositeTeam;
                    case ChallengePointOutcome.Reversed:
                        return DataContracts.ActionQualifierValue.ReverseLastPoint;
                    case ChallengePointOutcome.Cancelled:
                        return DataContracts.ActionQualifierValue.CancelLastPoint;
                }
            return DataContracts.ActionQualifierValue.Undefined;
        }
    }
}
