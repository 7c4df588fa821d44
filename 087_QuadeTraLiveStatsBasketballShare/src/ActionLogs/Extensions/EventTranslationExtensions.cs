/*
 * Translates incoming data-contract DTOs for basketball events into the aggregator's own model
 * types, with one stateless extension method per conversion. Enum conversions are explicit switch
 * expressions that pair members by name, so the numeric values of the two enums never need to
 * agree. A value without an arm throws instead of being passed through. The object conversions
 * build new models, and the in-game time converter calls the period converter to fill its Period
 * field. Four methods read the shared ActionSubtypeDto, and each accepts only the subset of
 * members that belongs to its kind of action.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions
{
    /// <summary>
    /// Holds no fields, so each conversion depends only on its argument.
    /// </summary>
    public static class EventTranslationExtensions
    {
        /// <summary>
        /// Maps the four team-member kinds by name. Any other value throws
        /// ArgumentOutOfRangeException, while most conversions here throw NotSupportedException, so
        /// a caller that catches one exception type will not catch the other.
        /// </summary>
        public static Models.Common.Team.TeamMemberType ToAggregatorTeamMemberType(this DataContracts.TeamMemberTypeDto domainType)
        {
            // The discard arm catches every value not listed, including integers cast to the enum
            // that match no member, because C# enums accept any value of their underlying type.
            return domainType switch
            {
                DataContracts.TeamMemberTypeDto.Coach =>
                    Models.Common.Team.TeamMemberType.Coach,
                DataContracts.TeamMemberTypeDto.AssistantCoach =>
                    Models.Common.Team.TeamMemberType.AssistantCoach,
                DataContracts.TeamMemberTypeDto.AccompanyingDelegationMember =>
                    Models.Common.Team.TeamMemberType.AccompanyingDelegationMember,
                DataContracts.TeamMemberTypeDto.PlayerAsCoach =>
                    Models.Common.Team.TeamMemberType.PlayerAsCoach,
                _ => throw new ArgumentOutOfRangeException(nameof(domainType))
            };
        }

        /// <summary>
        /// Recognizes only Player and TeamMember, and the result type comes from the foul-tracking
        /// aggregator namespace rather than the models namespace. Any other value throws
        /// ArgumentOutOfRangeException naming the parameter.
        /// </summary>
        public static Aggregators.Common.FoulTracking.PersonRole ToAggregatorPersonRole(this DataContracts.PersonRoleDto domainType)
        {
            return domainType switch
            {
                DataContracts.PersonRoleDto.Player => Aggregators.Common.FoulTracking.PersonRole.Player,
                DataContracts.PersonRoleDto.TeamMember => Aggregators.Common.FoulTracking.PersonRole.TeamMember,
                _ => throw new ArgumentOutOfRangeException(nameof(domainType))
            };
        }

        /// <summary>
        /// Carries the overtime flag alongside the number, so overtime is taken from the DTO and
        /// not inferred from the number: number 5 with IsOvertime true becomes a Period built from
        /// 5 and true.
        /// </summary>
        public static Aggregators.Common.Period ToAggregatorPeriod(this DataContracts.Events.PeriodControl.PeriodInfoDto dto)
        {
            // This method does no range check, so a zero or negative number reaches the Period
            // constructor as given.
            var periodNumber = dto.Number;

            return new Aggregators.Common.Period(periodNumber, dto.IsOvertime);
        }

        /// <summary>
        /// Combines the period, the elapsed period clock and the wall-clock time into one model.
        /// The period goes through ToAggregatorPeriod, so any change there also changes the result
        /// here.
        /// </summary>
        public static Models.Common.Time.InGameTimeModel ToAggregatorInGameTime(this DataContracts.Events.GameActionTimeInfoDto dto)
        {
            // A missing GameTime leaves PeriodTimeInMilliseconds null rather than zero, because
            // the null-conditional stops before the cast. Otherwise the double TotalMilliseconds
            // is cast to int, which drops the fraction: 90000.4 becomes 90000.
            var result = new Models.Common.Time.InGameTimeModel
            {
                Period = dto.Period.ToAggregatorPeriod(),
                PeriodTimeInMilliseconds = (int?)dto.GameTime?.TotalMilliseconds
            };
            // The UTC timestamp is copied as given, with no conversion applied.
            result.ActualTimeUtc = dto.ActualTimeUtc;
            
            return result;
        }

        /// <summary>
        /// Copies the coordinates and area straight across with no range checks and renames Points
        /// to ScoringPoints. The DTO's values reach the model unchanged.
        /// </summary>
        public static Models.Common.ActionPositionModel ToAggregatorActionPosition(this DataContracts.Events.CourtLocationInfoDto dto)
        {
            return new Models.Common.ActionPositionModel()
            {
                X = dto.X,
                Y = dto.Y,
                Area = dto.Area,
                ScoringPoints = dto.Points
            };
        }

        /// <summary>
        /// Maps every shot type by name, including None, so a shot with no subtype still converts.
        /// Two arms change the casing: FadeawayJumpShot becomes FadeAwayJumpShot, and Fadeaway
        /// becomes FadeAway, so a search for the DTO spelling will miss the model member. Values
        /// not listed throw NotSupportedException with the value in the message.
        /// </summary>
        public static Models.Shot.FieldGoalSubtype ToAggregatorFieldGoalSubtype(this DataContracts.ShotTypeDto value)
        {
            return value switch
            {
                DataContracts.ShotTypeDto.None => Models.Shot.FieldGoalSubtype.None,
                DataContracts.ShotTypeDto.Dunk => Models.Shot.FieldGoalSubtype.Dunk,
                DataContracts.ShotTypeDto.Layup => Models.Shot.FieldGoalSubtype.Layup,
                DataContracts.ShotTypeDto.JumpShot => Models.Shot.FieldGoalSubtype.JumpShot,
                DataContracts.ShotTypeDto.AlleyOop => Models.Shot.FieldGoalSubtype.AlleyOop,
                DataContracts.ShotTypeDto.ReverseLayup => Models.Shot.FieldGoalSubtype.ReverseLayup,
                DataContracts.ShotTypeDto.EuroStep => Models.Shot.FieldGoalSubtype.EuroStep,
                DataContracts.ShotTypeDto.AlleyOopDunk => Models.Shot.FieldGoalSubtype.AlleyOopDunk,
                DataContracts.ShotTypeDto.FloatingJumpShot => Models.Shot.FieldGoalSubtype.FloatingJumpShot,
                DataContracts.ShotTypeDto.FadeawayJumpShot => Models.Shot.FieldGoalSubtype.FadeAwayJumpShot,
                DataContracts.ShotTypeDto.TurnaroundJumpShot => Models.Shot.FieldGoalSubtype.TurnaroundJumpShot,
                DataContracts.ShotTypeDto.StepBackJumpShot => Models.Shot.FieldGoalSubtype.StepBackJumpShot,
                DataContracts.ShotTypeDto.PullUpJumpShot => Models.Shot.FieldGoalSubtype.PullUpJumpShot,
                DataContracts.ShotTypeDto.HookShot => Models.Shot.FieldGoalSubtype.HookShot,
                DataContracts.ShotTypeDto.DrivingLayup => Models.Shot.FieldGoalSubtype.DrivingLayup,
                DataContracts.ShotTypeDto.WrongBasket => Models.Shot.FieldGoalSubtype.WrongBasket,
                DataContracts.ShotTypeDto.Fadeaway => Models.Shot.FieldGoalSubtype.FadeAway,
                DataContracts.ShotTypeDto.TipIn => Models.Shot.FieldGoalSubtype.TipIn,
                DataContracts.ShotTypeDto.TipInDunk => Models.Shot.FieldGoalSubtype.TipInDunk,
                DataContracts.ShotTypeDto.TipInLayup => Models.Shot.FieldGoalSubtype.TipInLayup,
                _ => throw new NotSupportedException($"Unexpected Shot type encountered: {value}.")
            };
        }

        /// <summary>
        /// Accepts only the foul members of the shared ActionSubtypeDto plus None, so a turnover or
        /// time-out member such as Travel or Full throws NotSupportedException. Most arms keep
        /// their names, but DoublePersonal becomes Double, and TechnicalCategory1 and
        /// TechnicalCategory2 become Technical1 and Technical2. A foul member added to the DTO
        /// needs its own arm here, or it will throw at run time.
        /// </summary>
        public static Models.Foul.FoulSubtype ToAggregatorFoulSubtype(this DataContracts.ActionSubtypeDto value)
        {
            // The mapping is one-to-one: no two DTO members share a target, so the model keeps
            // every distinction that the DTO makes.
            return value switch
            {
                DataContracts.ActionSubtypeDto.None => Models.Foul.FoulSubtype.None,
                DataContracts.ActionSubtypeDto.Offensive => Models.Foul.FoulSubtype.Offensive,
                DataContracts.ActionSubtypeDto.Shooting => Models.Foul.FoulSubtype.Shooting,
                DataContracts.ActionSubtypeDto.NonShooting => Models.Foul.FoulSubtype.NonShooting,
                DataContracts.ActionSubtypeDto.Technical => Models.Foul.FoulSubtype.Technical,
                DataContracts.ActionSubtypeDto.TechnicalLifting => Models.Foul.FoulSubtype.TechnicalLifting,
                DataContracts.ActionSubtypeDto.Unsportsmanlike => Models.Foul.FoulSubtype.Unsportsmanlike,
                DataContracts.ActionSubtypeDto.UnsportsmanlikeShooting => Models.Foul.FoulSubtype.UnsportsmanlikeShooting,
                DataContracts.ActionSubtypeDto.Disqualifying => Models.Foul.FoulSubtype.Disqualifying,
                DataContracts.ActionSubtypeDto.DisqualifyingShooting => Models.Foul.FoulSubtype.DisqualifyingShooting,
                DataContracts.ActionSubtypeDto.BenchTechnical => Models.Foul.FoulSubtype.BenchTechnical,
                DataContracts.ActionSubtypeDto.CoachTechnical => Models.Foul.FoulSubtype.CoachTechnical,
                DataContracts.ActionSubtypeDto.CoachDisqualifying => Models.Foul.FoulSubtype.CoachDisqualifying,
                DataContracts.ActionSubtypeDto.ThrowIn => Models.Foul.FoulSubtype.ThrowIn,
                DataContracts.ActionSubtypeDto.Fighting => Models.Foul.FoulSubtype.Fighting,
                DataContracts.ActionSubtypeDto.FightingActiveInvolvement => Models.Foul.FoulSubtype.FightingActiveInvolvement,
                DataContracts.ActionSubtypeDto.FightingLeavingBenchArea => Models.Foul.FoulSubtype.FightingLeavingBenchArea,
                DataContracts.ActionSubtypeDto.Personal => Models.Foul.FoulSubtype.Personal,
                DataContracts.ActionSubtypeDto.LooseBall => Models.Foul.FoulSubtype.LooseBall,
                DataContracts.ActionSubtypeDto.DoublePersonal => Models.Foul.FoulSubtype.Double,
                DataContracts.ActionSubtypeDto.Flagrant1 => Models.Foul.FoulSubtype.Flagrant1,
                DataContracts.ActionSubtypeDto.Flagrant2 => Models.Foul.FoulSubtype.Flagrant2,
                DataContracts.ActionSubtypeDto.ClassATechnical => Models.Foul.FoulSubtype.ClassATechnical,
                DataContracts.ActionSubtypeDto.ClassACoachTechnical => Models.Foul.FoulSubtype.ClassACoachTechnical,
                DataContracts.ActionSubtypeDto.ClassABenchTechnical => Models.Foul.FoulSubtype.ClassABenchTechnical,
                DataContracts.ActionSubtypeDto.ClassBTechnical => Models.Foul.FoulSubtype.ClassBTechnical,
                DataContracts.ActionSubtypeDto.ClassBCoachTechnical => Models.Foul.FoulSubtype.ClassBCoachTechnical,
                DataContracts.ActionSubtypeDto.ClassBBenchTechnical => Models.Foul.FoulSubtype.ClassBBenchTechnical,
                DataContracts.ActionSubtypeDto.AdministrativeTechnical => Models.Foul.FoulSubtype.AdministrativeTechnical,
                DataContracts.ActionSubtypeDto.DoubleTechnical => Models.Foul.FoulSubtype.DoubleTechnical,
                DataContracts.ActionSubtypeDto.DoubleCoachTechnical => Models.Foul.FoulSubtype.DoubleCoachTechnical,
                DataContracts.ActionSubtypeDto.DoubleBenchTechnical => Models.Foul.FoulSubtype.DoubleBenchTechnical,
                DataContracts.ActionSubtypeDto.Flagrant2Technical => Models.Foul.FoulSubtype.Flagrant2Technical,
                DataContracts.ActionSubtypeDto.ContactDeadBallTechnical => Models.Foul.FoulSubtype.ContactDeadBallTechnical,
                DataContracts.ActionSubtypeDto.IndirectCoachTechnical => Models.Foul.FoulSubtype.IndirectCoachTechnical,
                DataContracts.ActionSubtypeDto.DirectCoachTechnical => Models.Foul.FoulSubtype.DirectCoachTechnical,
                DataContracts.ActionSubtypeDto.PlayerTechnical => Models.Foul.FoulSubtype.PlayerTechnical,
                DataContracts.ActionSubtypeDto.Intentional => Models.Foul.FoulSubtype.Intentional,
                DataContracts.ActionSubtypeDto.DelayHuddlesBenchTechnical => Models.Foul.FoulSubtype.DelayHuddlesBenchTechnical,
                DataContracts.ActionSubtypeDto.TooManyPlayersParticipatingTechnical => Models.Foul.FoulSubtype.TooManyPlayersParticipatingTechnical,
                DataContracts.ActionSubtypeDto.Flagrant => Models.Foul.FoulSubtype.Flagrant,
                DataContracts.ActionSubtypeDto.FlagrantShooting => Models.Foul.FoulSubtype.FlagrantShooting,
                DataContracts.ActionSubtypeDto.TechnicalCategory1 => Models.Foul.FoulSubtype.Technical1,
                DataContracts.ActionSubtypeDto.TechnicalCategory2 => Models.Foul.FoulSubtype.Technical2,
                DataContracts.ActionSubtypeDto.Disruptive => Models.Foul.FoulSubtype.Disruptive,
                DataContracts.ActionSubtypeDto.DisruptiveShooting => Models.Foul.FoulSubtype.DisruptiveShooting,
                DataContracts.ActionSubtypeDto.DelayCourtNotReadyBenchTechnical => Models.Foul.FoulSubtype.DelayCourtNotReadyBenchTechnical,
                DataContracts.ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical => Models.Foul.FoulSubtype.DelayBoundaryPlaneBenchTechnical,
                DataContracts.ActionSubtypeDto.DelayInterferingWithBallBenchTechnical => Models.Foul.FoulSubtype.DelayInterferingWithBallBenchTechnical,
                DataContracts.ActionSubtypeDto.FakingBeingFouledBenchTechnical => Models.Foul.FoulSubtype.FakingBeingFouledBenchTechnical,
                DataContracts.ActionSubtypeDto.ExcessiveTimeoutTechnical => Models.Foul.FoulSubtype.ExcessiveTimeoutTechnical,
                DataContracts.ActionSubtypeDto.BenchTechnicalCategory1 => Models.Foul.FoulSubtype.BenchTechnicalCategory1,
                DataContracts.ActionSubtypeDto.CoachTechnicalCategory1 => Models.Foul.FoulSubtype.CoachTechnicalCategory1,
                _ => throw new NotSupportedException($"Unexpected Foul type encountered: {value}.")
            };
        }

        /// <summary>
        /// Lifts the conversion over a nullable input, so a null subtype returns null without
        /// throwing. The null-conditional unwraps the value, so the call binds to the non-nullable
        /// overload below instead of recursing into this one.
        /// </summary>
        public static Models.HeadCoachChallenge.HeadCoachChallengeSubType? ToAggregatorChallengeSubtype(this DataContracts.HeadCoachChallengeSubTypeDto? subType)
        {
            return subType?.ToAggregatorChallengeSubtype();
        }

        /// <summary>
        /// The return type is nullable, but every arm either yields a value or throws, so this
        /// overload never returns null.
        /// </summary>
        public static Models.HeadCoachChallenge.HeadCoachChallengeSubType? ToAggregatorChallengeSubtype(this DataContracts.HeadCoachChallengeSubTypeDto subType)
        {
            return subType switch
            {
                DataContracts.HeadCoachChallengeSubTypeDto.GameOrShotClock => Models.HeadCoachChallenge.HeadCoachChallengeSubType.GameOrShotClock,
                DataContracts.HeadCoachChallengeSubTypeDto.TwoPoints => Models.HeadCoachChallenge.HeadCoachChallengeSubType.TwoPoints,
                DataContracts.HeadCoachChallengeSubTypeDto.ThreePoints => Models.HeadCoachChallenge.HeadCoachChallengeSubType.ThreePoints,
                DataContracts.HeadCoachChallengeSubTypeDto.FreeThrowShooter => Models.HeadCoachChallenge.HeadCoachChallengeSubType.FreeThrowShooter,
                DataContracts.HeadCoachChallengeSubTypeDto.OutOfBounds => Models.HeadCoachChallenge.HeadCoachChallengeSubType.OutOfBounds,
                DataContracts.HeadCoachChallengeSubTypeDto.Foul => Models.HeadCoachChallenge.HeadCoachChallengeSubType.Foul,
                DataContracts.HeadCoachChallengeSubTypeDto.GoalTendingOrBasketInterference => Models.HeadCoachChallenge.HeadCoachChallengeSubType.GoalTendingOrBasketInterference,
                DataContracts.HeadCoachChallengeSubTypeDto.InvolvementInActOfViolence => Models.HeadCoachChallenge.HeadCoachChallengeSubType.InvolvementInActOfViolence,
                DataContracts.HeadCoachChallengeSubTypeDto.Possession => Models.HeadCoachChallenge.HeadCoachChallengeSubType.Possession,
                DataContracts.HeadCoachChallengeSubTypeDto.BackcourtViolation => Models.HeadCoachChallenge.HeadCoachChallengeSubType.BackcourtViolation,
                _ => throw new NotSupportedException($"Unexpected HeadCoachChallenge type encountered: {subType}.")
            };
        }

        /// <summary>
        /// Maps only the two outcomes and has no None arm, so any other value throws
        /// NotSupportedException.
        /// </summary>
        public static Models.HeadCoachChallenge.HeadCoachChallengeOutcome ToAggregatorChallengeOutcome(this DataContracts.HeadCoachChallengeOutcomeDto outcome)
        {
            return outcome switch
            {
                DataContracts.HeadCoachChallengeOutcomeDto.Unsuccessful => Models.HeadCoachChallenge.HeadCoachChallengeOutcome.Unsuccessful,
                DataContracts.HeadCoachChallengeOutcomeDto.Successful => Models.HeadCoachChallenge.HeadCoachChallengeOutcome.Successful,
                _ => throw new NotSupportedException($"Unexpected HeadCoachChallenge outcome encountered: {outcome}.")
            };
        }

        /// <summary>
        /// Reads the same ActionSubtypeDto as the foul and turnover conversions but accepts only
        /// the four time-out kinds. None is not among them, so a time-out without a subtype throws
        /// here, while the foul and turnover conversions accept None.
        /// </summary>
        public static Models.TimeOut.TimeOutSubtype ToAggregatorTimeOutType(this DataContracts.ActionSubtypeDto dto)
        {
            return dto switch
            {
                DataContracts.ActionSubtypeDto.Full => Models.TimeOut.TimeOutSubtype.Full,
                DataContracts.ActionSubtypeDto.Short => Models.TimeOut.TimeOutSubtype.Short,
                DataContracts.ActionSubtypeDto.Officials => Models.TimeOut.TimeOutSubtype.Officials,
                DataContracts.ActionSubtypeDto.Commercial => Models.TimeOut.TimeOutSubtype.Commercial,
                _ => throw new NotSupportedException($"Unexpected Time-Out type encountered: {dto}.")
            };
        }

        /// <summary>
        /// Offensive appears in both this table and the foul table, so the caller's choice of
        /// method decides whether it becomes a turnover subtype or a foul subtype. The DTO spells
        /// OutofBounds with a lower-case f, and it maps to OutOfBounds. PlayerOutOfBounds is a
        /// separate member with its own arm. Values not listed throw NotSupportedException.
        /// </summary>
        public static Models.Turnover.TurnoverSubtype ToAggregatorTurnoverSubtype(this DataContracts.ActionSubtypeDto value)
        {
            return value switch
            {
                DataContracts.ActionSubtypeDto.None => Models.Turnover.TurnoverSubtype.None,
                DataContracts.ActionSubtypeDto.OffensiveGoalTending => Models.Turnover.TurnoverSubtype.OffensiveGoalTending,
                DataContracts.ActionSubtypeDto.BallHandling => Models.Turnover.TurnoverSubtype.BallHandling,
                DataContracts.ActionSubtypeDto.BadPass => Models.Turnover.TurnoverSubtype.BadPass,
                DataContracts.ActionSubtypeDto.OverAndBack => Models.Turnover.TurnoverSubtype.OverAndBack,
                DataContracts.ActionSubtypeDto.BackCourt => Models.Turnover.TurnoverSubtype.BackCourt,
                DataContracts.ActionSubtypeDto.DoubleDribble => Models.Turnover.TurnoverSubtype.DoubleDribble,
                DataContracts.ActionSubtypeDto.OutofBounds => Models.Turnover.TurnoverSubtype.OutOfBounds,
                DataContracts.ActionSubtypeDto.Travel => Models.Turnover.TurnoverSubtype.Travel,
                DataContracts.ActionSubtypeDto.ShotClock => Models.Turnover.TurnoverSubtype.ShotClock,
                DataContracts.ActionSubtypeDto.Offensive => Models.Turnover.TurnoverSubtype.Offensive,
                DataContracts.ActionSubtypeDto.Sec3 => Models.Turnover.TurnoverSubtype.Sec3,
                DataContracts.ActionSubtypeDto.Sec5 => Models.Turnover.TurnoverSubtype.Sec5,
                DataContracts.ActionSubtypeDto.Sec8 => Models.Turnover.TurnoverSubtype.Sec8,
                DataContracts.ActionSubtypeDto.Sec24 => Models.Turnover.TurnoverSubtype.Sec24,
                DataContracts.ActionSubtypeDto.Other => Models.Turnover.TurnoverSubtype.Other,
                DataContracts.ActionSubtypeDto.LostBall => Models.Turnover.TurnoverSubtype.LostBall,
                DataContracts.ActionSubtypeDto.Sec10BackCourt => Models.Turnover.TurnoverSubtype.Sec10BackCourt,
                DataContracts.ActionSubtypeDto.LaneViolation => Models.Turnover.TurnoverSubtype.LaneViolation,
                DataContracts.ActionSubtypeDto.Dribbling => Models.Turnover.TurnoverSubtype.Dribbling,
                DataContracts.ActionSubtypeDto.PlayerOutOfBounds => Models.Turnover.TurnoverSubtype.PlayerOutOfBounds,
                DataContracts.ActionSubtypeDto.JumpBall => Models.Turnover.TurnoverSubtype.JumpBall,
                _ => throw new NotSupportedException($"Unexpected Turnover type encountered: {value}.")
            };
        }

        /// <summary>
        /// Covers six reasons for a jump-ball situation. Unlike the foul and turnover tables, it
        /// has no None arm, so a None value throws NotSupportedException, and so does any other
        /// member of the shared ActionSubtypeDto.
        /// </summary>
        public static Models.JumpBallSituation.JumpBallSituationReason ToAggregatorJumpBallSituationReason(this DataContracts.ActionSubtypeDto value)
        {
            return value switch
            {
                DataContracts.ActionSubtypeDto.HeldBall => Models.JumpBallSituation.JumpBallSituationReason.HeldBall,
                DataContracts.ActionSubtypeDto.LodgedBall => Models.JumpBallSituation.JumpBallSituationReason.LodgedBall,
                DataContracts.ActionSubtypeDto.ContestedRebound => Models.JumpBallSituation.JumpBallSituationReason.ContestedRebound,
                DataContracts.ActionSubtypeDto.OutOfBoundsRebound => Models.JumpBallSituation.JumpBallSituationReason.OutOfBoundsRebound,
                DataContracts.ActionSubtypeDto.OutOfBoundsLooseBall => Models.JumpBallSituation.JumpBallSituationReason.OutOfBoundsLooseBall,
                DataContracts.ActionSubtypeDto.BlockTieUp => Models.JumpBallSituation.JumpBallSituationReason.BlockTieUp,
                _ => throw new NotSupportedException($"Unexpected Jump Ball situation reason encountered: {value}.")
            };
        }
    }
}
