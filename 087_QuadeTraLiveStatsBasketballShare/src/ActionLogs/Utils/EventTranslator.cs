/*
 * Converts feed-side DTO enums and records into the action-log model types used by the
 * aggregators. Every method is a stateless mapping with no shared state and no required call
 * order. The enum translations are one-to-one switch expressions that throw on any value they do
 * not list, and the two record translations copy fields into new model objects. Because a single
 * ActionSubtypeDto enum carries subtypes for fouls, time-outs, turnovers and jump-ball situations,
 * each of those gets its own extension method, and the caller must pick the one that matches the
 * action's kind.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.JumpBallSituation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.TimeOut;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils
{
    /// <summary>
    /// Most methods share the name Translate and are chosen by the DTO parameter type. The
    /// ActionSubtypeDto conversions use distinct names instead, since they all take the same input
    /// type and could not be told apart as overloads.
    /// </summary>
    public static class EventTranslator
    {
	    /// <summary>
	    /// Only the three listed member types are mapped. Any other value, including one added to
	    /// the DTO enum later without a case here, throws ArgumentOutOfRangeException at runtime
	    /// rather than the NotSupportedException used further down.
	    /// </summary>
	    public static TeamMemberType Translate(TeamMemberTypeDto domainType)
	    {
		    return domainType switch
		    {
			    TeamMemberTypeDto.Coach => TeamMemberType.Coach,
			    TeamMemberTypeDto.AssistantCoach => TeamMemberType.AssistantCoach,
			    TeamMemberTypeDto.AccompanyingDelegationMember => TeamMemberType.AccompanyingDelegationMember,
			    _ => throw new ArgumentOutOfRangeException(nameof(domainType))
		    };
	    }
	    
	    /// <summary>
	    /// Only Player and TeamMember are accepted, and any other value throws
	    /// ArgumentOutOfRangeException naming the parameter.
	    /// </summary>
	    public static PersonRole Translate(PersonRoleDto domainType)
	    {
		    return domainType switch
		    {
			    PersonRoleDto.Player => PersonRole.Player,
			    PersonRoleDto.TeamMember => PersonRole.TeamMember,
			    _ => throw new ArgumentOutOfRangeException(nameof(domainType))
		    };
	    }
        /// <summary>
        /// GameTime is optional, and the null-conditional access turns a missing game time into a
        /// null PeriodTimeInMilliseconds instead of throwing. The cast truncates the double
        /// millisecond total toward zero, so 1234.9 ms becomes 1234. The period goes through the
        /// ToAggregatorPeriod extension, and ActualTimeUtc is copied unchanged.
        /// </summary>
        public static InGameTimeModel Translate(GameActionTimeInfoDto dto) => new()
        {
            Period = dto.Period.ToAggregatorPeriod(),
            PeriodTimeInMilliseconds = (int?)dto.GameTime?.TotalMilliseconds,
            ActualTimeUtc = dto.ActualTimeUtc
        };

        /// <summary>
        /// The coordinates and area are copied as they are, and only the points value is renamed,
        /// from Points to ScoringPoints. No validation or scaling happens here.
        /// </summary>
        public static ActionPositionModel Translate(CourtLocationInfoDto dto) => new()
        {
            X = dto.X,
            Y = dto.Y,
            Area = dto.Area,
            ScoringPoints = dto.Points
        };

	    /// <summary>
	    /// The mapping is one-to-one by name, except that the Fadeaway spellings change case:
	    /// FadeawayJumpShot becomes FadeAwayJumpShot and Fadeaway becomes FadeAway. These remain
	    /// two separate subtypes. An unlisted shot type throws NotSupportedException with the value
	    /// in the message.
	    /// </summary>
	    public static FieldGoalSubtype Translate(ShotTypeDto value) => value switch
	    {
		    ShotTypeDto.None => FieldGoalSubtype.None,
		    ShotTypeDto.Dunk => FieldGoalSubtype.Dunk,
		    ShotTypeDto.Layup => FieldGoalSubtype.Layup,
		    ShotTypeDto.JumpShot => FieldGoalSubtype.JumpShot,
		    ShotTypeDto.AlleyOop => FieldGoalSubtype.AlleyOop,
		    ShotTypeDto.ReverseLayup => FieldGoalSubtype.ReverseLayup,
		    ShotTypeDto.EuroStep => FieldGoalSubtype.EuroStep,
		    ShotTypeDto.AlleyOopDunk => FieldGoalSubtype.AlleyOopDunk,
		    ShotTypeDto.FloatingJumpShot => FieldGoalSubtype.FloatingJumpShot,
		    ShotTypeDto.FadeawayJumpShot => FieldGoalSubtype.FadeAwayJumpShot,
		    ShotTypeDto.TurnaroundJumpShot => FieldGoalSubtype.TurnaroundJumpShot,
		    ShotTypeDto.StepBackJumpShot => FieldGoalSubtype.StepBackJumpShot,
		    ShotTypeDto.PullUpJumpShot => FieldGoalSubtype.PullUpJumpShot,
		    ShotTypeDto.HookShot => FieldGoalSubtype.HookShot,
		    ShotTypeDto.DrivingLayup => FieldGoalSubtype.DrivingLayup,
		    ShotTypeDto.WrongBasket => FieldGoalSubtype.WrongBasket,
		    ShotTypeDto.Fadeaway => FieldGoalSubtype.FadeAway,
		    ShotTypeDto.TipIn => FieldGoalSubtype.TipIn,
		    ShotTypeDto.TipInDunk => FieldGoalSubtype.TipInDunk,
		    ShotTypeDto.TipInLayup => FieldGoalSubtype.TipInLayup,
		    _ => throw new NotSupportedException($"Unexpected Shot type encountered: {value}.")
	    };

        /// <summary>
        /// Use this only for foul actions. A value that belongs to another kind, such as Full (a
        /// time-out subtype), throws here. Offensive also appears in ToTurnoverType, so the same
        /// DTO value becomes FoulSubtype.Offensive or TurnoverSubtype.Offensive depending on which
        /// method the caller picks. DoublePersonal is the one name that changes, and it maps to
        /// FoulSubtype.Double.
        /// </summary>
        public static FoulSubtype ToFoulType(this ActionSubtypeDto value) => value switch
        {
            ActionSubtypeDto.None => FoulSubtype.None,
            ActionSubtypeDto.Offensive => FoulSubtype.Offensive,
            ActionSubtypeDto.Shooting => FoulSubtype.Shooting,
            ActionSubtypeDto.NonShooting => FoulSubtype.NonShooting,
            ActionSubtypeDto.Technical => FoulSubtype.Technical,
            ActionSubtypeDto.TechnicalLifting => FoulSubtype.TechnicalLifting,
            ActionSubtypeDto.Unsportsmanlike => FoulSubtype.Unsportsmanlike,
            ActionSubtypeDto.UnsportsmanlikeShooting => FoulSubtype.UnsportsmanlikeShooting,
            ActionSubtypeDto.Disqualifying => FoulSubtype.Disqualifying,
            ActionSubtypeDto.DisqualifyingShooting => FoulSubtype.DisqualifyingShooting,
            ActionSubtypeDto.BenchTechnical => FoulSubtype.BenchTechnical,
            ActionSubtypeDto.CoachTechnical => FoulSubtype.CoachTechnical,
            ActionSubtypeDto.CoachDisqualifying => FoulSubtype.CoachDisqualifying,
            ActionSubtypeDto.ThrowIn => FoulSubtype.ThrowIn,
            ActionSubtypeDto.Fighting => FoulSubtype.Fighting,
            ActionSubtypeDto.FightingActiveInvolvement => FoulSubtype.FightingActiveInvolvement,
            ActionSubtypeDto.FightingLeavingBenchArea => FoulSubtype.FightingLeavingBenchArea,
            ActionSubtypeDto.Personal => FoulSubtype.Personal,
            ActionSubtypeDto.LooseBall => FoulSubtype.LooseBall,
            ActionSubtypeDto.DoublePersonal => FoulSubtype.Double,
            ActionSubtypeDto.Flagrant1 => FoulSubtype.Flagrant1,
            ActionSubtypeDto.Flagrant2 => FoulSubtype.Flagrant2,
            ActionSubtypeDto.ClassATechnical => FoulSubtype.ClassATechnical,
            ActionSubtypeDto.ClassACoachTechnical => FoulSubtype.ClassACoachTechnical,
            ActionSubtypeDto.ClassABenchTechnical => FoulSubtype.ClassABenchTechnical,
            ActionSubtypeDto.ClassBTechnical => FoulSubtype.ClassBTechnical,
            ActionSubtypeDto.ClassBCoachTechnical => FoulSubtype.ClassBCoachTechnical,
            ActionSubtypeDto.ClassBBenchTechnical => FoulSubtype.ClassBBenchTechnical,
            ActionSubtypeDto.AdministrativeTechnical => FoulSubtype.AdministrativeTechnical,
            ActionSubtypeDto.DoubleTechnical => FoulSubtype.DoubleTechnical,
            ActionSubtypeDto.DoubleCoachTechnical => FoulSubtype.DoubleCoachTechnical,
            ActionSubtypeDto.DoubleBenchTechnical => FoulSubtype.DoubleBenchTechnical,
            ActionSubtypeDto.Flagrant2Technical => FoulSubtype.Flagrant2Technical,
            ActionSubtypeDto.ContactDeadBallTechnical => FoulSubtype.ContactDeadBallTechnical,
            ActionSubtypeDto.IndirectCoachTechnical => FoulSubtype.IndirectCoachTechnical,
            ActionSubtypeDto.DirectCoachTechnical => FoulSubtype.DirectCoachTechnical,
            ActionSubtypeDto.PlayerTechnical => FoulSubtype.PlayerTechnical,
            ActionSubtypeDto.Intentional => FoulSubtype.Intentional,
            ActionSubtypeDto.DelayHuddlesBenchTechnical => FoulSubtype.DelayHuddlesBenchTechnical,
            ActionSubtypeDto.DelayCourtNotReadyBenchTechnical => FoulSubtype.DelayCourtNotReadyBenchTechnical,
            ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical => FoulSubtype.DelayBoundaryPlaneBenchTechnical,
            ActionSubtypeDto.DelayInterferingWithBallBenchTechnical => FoulSubtype.DelayInterferingWithBallBenchTechnical,
            ActionSubtypeDto.FakingBeingFouledBenchTechnical => FoulSubtype.FakingBeingFouledBenchTechnical,
            _ => throw new NotSupportedException($"Unexpected Foul type encountered: {value}.")
        };

		/// <summary>
		/// A null input is a listed case and returns null, so a challenge without a subtype passes
		/// through instead of throwing. The discard arm therefore catches only non-null values that
		/// have no case of their own.
		/// </summary>
		public static HeadCoachChallengeSubType? Translate(HeadCoachChallengeSubTypeDto? subType) => subType switch
		{
			HeadCoachChallengeSubTypeDto.GameOrShotClock => HeadCoachChallengeSubType.GameOrShotClock,
			HeadCoachChallengeSubTypeDto.TwoPoints => HeadCoachChallengeSubType.TwoPoints,
			HeadCoachChallengeSubTypeDto.ThreePoints => HeadCoachChallengeSubType.ThreePoints,
			HeadCoachChallengeSubTypeDto.FreeThrowShooter => HeadCoachChallengeSubType.FreeThrowShooter,
			HeadCoachChallengeSubTypeDto.OutOfBounds => HeadCoachChallengeSubType.OutOfBounds,
			HeadCoachChallengeSubTypeDto.Foul => HeadCoachChallengeSubType.Foul,
			HeadCoachChallengeSubTypeDto.GoalTendingOrBasketInterference => HeadCoachChallengeSubType.GoalTendingOrBasketInterference,
			HeadCoachChallengeSubTypeDto.InvolvementInActOfViolence => HeadCoachChallengeSubType.InvolvementInActOfViolence,
			null => null,
			_ => throw new NotSupportedException($"Unexpected HeadCoachChallenge type encountered: {subType}.")
		};
        
		/// <summary>
		/// Unlike the subtype overload, the outcome is not nullable, and only Successful and
		/// Unsuccessful are accepted. Anything else throws NotSupportedException.
		/// </summary>
		public static HeadCoachChallengeOutcome Translate(HeadCoachChallengeOutcomeDto outcome) => outcome switch
		{
			HeadCoachChallengeOutcomeDto.Unsuccessful => HeadCoachChallengeOutcome.Unsuccessful,
			HeadCoachChallengeOutcomeDto.Successful => HeadCoachChallengeOutcome.Successful,
			_ => throw new NotSupportedException($"Unexpected HeadCoachChallenge outcome encountered: {outcome}.")
		};

        /// <summary>
        /// None has no case here, so a time-out whose subtype is None throws. The foul and turnover
        /// mappings, by contrast, turn None into their own None value.
        /// </summary>
        public static TimeOutSubtype ToTimeOutType(this ActionSubtypeDto dto) => dto switch
        {
            ActionSubtypeDto.Full => TimeOutSubtype.Full,
            ActionSubtypeDto.Short => TimeOutSubtype.Short,
            ActionSubtypeDto.Officials => TimeOutSubtype.Officials,
            ActionSubtypeDto.Commercial => TimeOutSubtype.Commercial,
            _ => throw new NotSupportedException($"Unexpected Time-Out type encountered: {dto}.")
        };

        /// <summary>
        /// The DTO member OutofBounds, spelled with a lower-case f, maps to OutOfBounds. JumpBall
        /// here is a turnover subtype and is a different DTO value from the reasons handled by
        /// ToJumpBallSituationReason. Offensive is shared with the foul mapping, as noted there.
        /// </summary>
        public static TurnoverSubtype ToTurnoverType(this ActionSubtypeDto value) => value switch
        {
            ActionSubtypeDto.None => TurnoverSubtype.None,
            ActionSubtypeDto.OffensiveGoalTending => TurnoverSubtype.OffensiveGoalTending,
            ActionSubtypeDto.BallHandling => TurnoverSubtype.BallHandling,
            ActionSubtypeDto.BadPass => TurnoverSubtype.BadPass,
            ActionSubtypeDto.OverAndBack => TurnoverSubtype.OverAndBack,
            ActionSubtypeDto.BackCourt => TurnoverSubtype.BackCourt,
            ActionSubtypeDto.DoubleDribble => TurnoverSubtype.DoubleDribble,
            ActionSubtypeDto.OutofBounds => TurnoverSubtype.OutOfBounds,
            ActionSubtypeDto.Travel => TurnoverSubtype.Travel,
            ActionSubtypeDto.ShotClock => TurnoverSubtype.ShotClock,
            ActionSubtypeDto.Offensive => TurnoverSubtype.Offensive,
            ActionSubtypeDto.Sec3 => TurnoverSubtype.Sec3,
            ActionSubtypeDto.Sec5 => TurnoverSubtype.Sec5,
            ActionSubtypeDto.Sec8 => TurnoverSubtype.Sec8,
            ActionSubtypeDto.Sec24 => TurnoverSubtype.Sec24,
            ActionSubtypeDto.Other => TurnoverSubtype.Other,
            ActionSubtypeDto.LostBall => TurnoverSubtype.LostBall,
            ActionSubtypeDto.Sec10BackCourt => TurnoverSubtype.Sec10BackCourt,
            ActionSubtypeDto.LaneViolation => TurnoverSubtype.LaneViolation,
            ActionSubtypeDto.Dribbling => TurnoverSubtype.Dribbling,
            ActionSubtypeDto.PlayerOutOfBounds => TurnoverSubtype.PlayerOutOfBounds,
            ActionSubtypeDto.JumpBall => TurnoverSubtype.JumpBall,
            _ => throw new NotSupportedException($"Unexpected Turnover type encountered: {value}.")
        };

        /// <summary>
        /// Only the six listed reasons are accepted. None, and every foul, turnover or time-out
        /// subtype, throws NotSupportedException, so callers should use this only on jump-ball
        /// situation actions.
        /// </summary>
        public static JumpBallSituationReason ToJumpBallSituationReason(this ActionSubtypeDto value) => value switch
        {
            ActionSubtypeDto.HeldBall => JumpBallSituationReason.HeldBall,
            ActionSubtypeDto.LodgedBall => JumpBallSituationReason.LodgedBall,
            ActionSubtypeDto.ContestedRebound => JumpBallSituationReason.ContestedRebound,
            ActionSubtypeDto.OutOfBoundsRebound => JumpBallSituationReason.OutOfBoundsRebound,
            ActionSubtypeDto.OutOfBoundsLooseBall => JumpBallSituationReason.OutOfBoundsLooseBall,
            ActionSubtypeDto.BlockTieUp => JumpBallSituationReason.BlockTieUp,
            _ => throw new NotSupportedException($"Unexpected Jump Ball situation reason encountered: {value}.")
        };
    }
}
