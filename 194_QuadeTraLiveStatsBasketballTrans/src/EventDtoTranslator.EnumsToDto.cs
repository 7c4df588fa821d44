/*
 * Converts basketball event data between domain and data-contract form: it copies command,
 * correlation and user ids between an event and its DTO, and maps each basketball domain enum to
 * its same-named DTO enum. Each ToDto overload is a switch from every listed domain member to the
 * matching DTO member, and its default branch throws NotSupportedException. A domain member with
 * no case here therefore fails when translated, instead of quietly turning into some other DTO
 * value. C# picks the overload from the static type of the argument. That keeps enums with shared
 * member names, such as ActionSubtype.BackCourt and CourtArea.BackCourt, on separate paths. The
 * two metadata helpers hold no state and need no call order, but they treat absent metadata
 * differently: one skips the copy, the other builds a value with defaults.
 */
using QuadeTra.LiveStats.Domain.Events;
using Dto = QuadeTra.LiveStats.DataContracts.Events;
using Model = QuadeTra.LiveStats.Domain.Events;
using BasketballDomain = QuadeTra.LiveStats.Basketball.Domain;
using BasketballDto = QuadeTra.LiveStats.Basketball.DataContracts;
using System;
using QuadeTra.LiveStats.Core.Translators;

namespace QuadeTra.LiveStats.Basketball.Translators
{
	/// <summary>
	/// Provides translation of Event information
	/// between Dto and Domain models.
	/// </summary>
	public partial class EventDtoTranslator : TwoWayTranslatorBase<Model.Event, Dto.EventDto>
	{
		/**
		 * Sets metadata information on the DTO from the model.
		 */
		private static void SetEventDtoMetadata(Event model, Dto.EventDto dto)
		{
			// Reads Metadata once, so the null check and the three copies below all use the same
			// instance.
			var metadata = model.Metadata;

			// When the model has no metadata, the DTO's CommandId, CorrelationId and UserId are
			// not assigned at all and keep whatever the DTO already held. No value is written for
			// them.
			if (metadata != null)
			{
				// The ids go onto the DTO's own properties, one by one. In the reverse direction,
				// SetEventMetadata reads them from the DTO's Metadata member instead.
				dto.CommandId = metadata.CommandId;
				dto.CorrelationId = metadata.CorrelationId;
				dto.UserId = metadata.UserId;
			}
		}

		/**
		 * Sets metadata information on the domain model from the DTO.
		 * */
		private static void SetEventMetadata(Dto.EventDto dto, Model.Event model)
		{
			// Each id falls back on its own. If dto.Metadata is null, the constructor receives
			// Guid.Empty, Guid.Empty and a null user id. If Metadata is present, its ids are
			// passed through unchanged, and the Guid.Empty fallback applies only to a null
			// CommandId or CorrelationId.
			var metadata = new EventMetadata(dto.Metadata?.CommandId ?? Guid.Empty, dto.Metadata?.CorrelationId ?? Guid.Empty, dto.Metadata?.UserId);

			// SetMetadata is called on every translation, even when the DTO carried no metadata.
			// Unlike the model-to-DTO path, the model therefore always receives a metadata object.
			model.SetMetadata( metadata );
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ActionSubtypeDto ToDto(BasketballDomain.ActionSubtype model)
		{
			// The mapping goes by name, not by casting the underlying number. The two enums'
			// numeric values therefore do not need to line up, and reordering either enum does not
			// change the result. A new domain member needs its own case here, or it reaches the
			// default branch and throws.
			switch (model)
			{
				// None is handled as an ordinary case. It gets no special treatment and is not
				// what unknown values turn into.
				case BasketballDomain.ActionSubtype.None:
					return BasketballDto.ActionSubtypeDto.None;
				case BasketballDomain.ActionSubtype.Dunk:
					return BasketballDto.ActionSubtypeDto.Dunk;
				case BasketballDomain.ActionSubtype.Layup:
					return BasketballDto.ActionSubtypeDto.Layup;
				case BasketballDomain.ActionSubtype.Fadeaway:
					return BasketballDto.ActionSubtypeDto.Fadeaway;
				case BasketballDomain.ActionSubtype.Tipin:
					return BasketballDto.ActionSubtypeDto.Tipin;
				case BasketballDomain.ActionSubtype.Jumpshot:
					return BasketballDto.ActionSubtypeDto.Jumpshot;
				case BasketballDomain.ActionSubtype.Alleyoop:
					return BasketballDto.ActionSubtypeDto.Alleyoop;
				case BasketballDomain.ActionSubtype.OffensiveGoalTending:
					return BasketballDto.ActionSubtypeDto.OffensiveGoalTending;
				case BasketballDomain.ActionSubtype.BallHandling:
					return BasketballDto.ActionSubtypeDto.BallHandling;
				case BasketballDomain.ActionSubtype.BadPass:
					return BasketballDto.ActionSubtypeDto.BadPass;
				case BasketballDomain.ActionSubtype.OverAndBack:
					return BasketballDto.ActionSubtypeDto.OverAndBack;
				case BasketballDomain.ActionSubtype.BackCourt:
					return BasketballDto.ActionSubtypeDto.BackCourt;
				case BasketballDomain.ActionSubtype.DoubleDribble:
					return BasketballDto.ActionSubtypeDto.DoubleDribble;
				// OutofBounds is a separate member from OutOfBoundsRebound, OutOfBoundsLooseBall
				// and PlayerOutOfBounds below. Each has its own case, and the spellings must match
				// the enums exactly.
				case BasketballDomain.ActionSubtype.OutofBounds:
					return BasketballDto.ActionSubtypeDto.OutofBounds;
				case BasketballDomain.ActionSubtype.Travel:
					return BasketballDto.ActionSubtypeDto.Travel;
				case BasketballDomain.ActionSubtype.ShotClock:
					return BasketballDto.ActionSubtypeDto.ShotClock;
				case BasketballDomain.ActionSubtype.Defensive:
					return BasketballDto.ActionSubtypeDto.Defensive;
				case BasketballDomain.ActionSubtype.Offensive:
					return BasketballDto.ActionSubtypeDto.Offensive;
				// The Sec members each map to their same-named DTO member. Sec10BackCourt further
				// down is a distinct member with its own case.
				case BasketballDomain.ActionSubtype.Sec3:
					return BasketballDto.ActionSubtypeDto.Sec3;
				case BasketballDomain.ActionSubtype.Sec5:
					return BasketballDto.ActionSubtypeDto.Sec5;
				case BasketballDomain.ActionSubtype.Sec8:
					return BasketballDto.ActionSubtypeDto.Sec8;
				case BasketballDomain.ActionSubtype.Sec24:
					return BasketballDto.ActionSubtypeDto.Sec24;
				case BasketballDomain.ActionSubtype.Shooting:
					return BasketballDto.ActionSubtypeDto.Shooting;
				case BasketballDomain.ActionSubtype.NonShooting:
					return BasketballDto.ActionSubtypeDto.NonShooting;
				case BasketballDomain.ActionSubtype.Technical:
					return BasketballDto.ActionSubtypeDto.Technical;
				case BasketballDomain.ActionSubtype.Unsportsmanlike:
					return BasketballDto.ActionSubtypeDto.Unsportsmanlike;
				case BasketballDomain.ActionSubtype.UnsportsmanlikeShooting:
					return BasketballDto.ActionSubtypeDto.UnsportsmanlikeShooting;
				case BasketballDomain.ActionSubtype.Disqualifying:
					return BasketballDto.ActionSubtypeDto.Disqualifying;
				case BasketballDomain.ActionSubtype.DisqualifyingShooting:
					return BasketballDto.ActionSubtypeDto.DisqualifyingShooting;
				case BasketballDomain.ActionSubtype.BenchTechnical:
					return BasketballDto.ActionSubtypeDto.BenchTechnical;
				case BasketballDomain.ActionSubtype.CoachTechnical:
					return BasketballDto.ActionSubtypeDto.CoachTechnical;
				case BasketballDomain.ActionSubtype.CoachDisqualifying:
					return BasketballDto.ActionSubtypeDto.CoachDisqualifying;
				case BasketballDomain.ActionSubtype.StartPeriod:
					return BasketballDto.ActionSubtypeDto.StartPeriod;
				case BasketballDomain.ActionSubtype.Won:
					return BasketballDto.ActionSubtypeDto.Won;
				case BasketballDomain.ActionSubtype.Lost:
					return BasketballDto.ActionSubtypeDto.Lost;
				case BasketballDomain.ActionSubtype.HeldBall:
					return BasketballDto.ActionSubtypeDto.HeldBall;
				case BasketballDomain.ActionSubtype.LodgedBall:
					return BasketballDto.ActionSubtypeDto.LodgedBall;
				case BasketballDomain.ActionSubtype.ContestedRebound:
					return BasketballDto.ActionSubtypeDto.ContestedRebound;
				case BasketballDomain.ActionSubtype.OutOfBoundsRebound:
					return BasketballDto.ActionSubtypeDto.OutOfBoundsRebound;
				case BasketballDomain.ActionSubtype.OutOfBoundsLooseBall:
					return BasketballDto.ActionSubtypeDto.OutOfBoundsLooseBall;
				// These In and Out values belong to ActionSubtype. They are different from
				// SubstitutionType.In and Out, which go through their own overload at the end of
				// this class.
				case BasketballDomain.ActionSubtype.In:
					return BasketballDto.ActionSubtypeDto.In;
				case BasketballDomain.ActionSubtype.Out:
					return BasketballDto.ActionSubtypeDto.Out;
				case BasketballDomain.ActionSubtype.Full:
					return BasketballDto.ActionSubtypeDto.Full;
				case BasketballDomain.ActionSubtype.Short:
					return BasketballDto.ActionSubtypeDto.Short;
				case BasketballDomain.ActionSubtype.Officials:
					return BasketballDto.ActionSubtypeDto.Officials;
				case BasketballDomain.ActionSubtype.Commercial:
					return BasketballDto.ActionSubtypeDto.Commercial;
				case BasketballDomain.ActionSubtype.Other:
					return BasketballDto.ActionSubtypeDto.Other;
				case BasketballDomain.ActionSubtype.LostBall:
					return BasketballDto.ActionSubtypeDto.LostBall;
				case BasketballDomain.ActionSubtype.Sec10BackCourt:
					return BasketballDto.ActionSubtypeDto.Sec10BackCourt;
				case BasketballDomain.ActionSubtype.LaneViolation:
					return BasketballDto.ActionSubtypeDto.LaneViolation;
				case BasketballDomain.ActionSubtype.Dribbling:
					return BasketballDto.ActionSubtypeDto.Dribbling;
				case BasketballDomain.ActionSubtype.PlayerOutOfBounds:
					return BasketballDto.ActionSubtypeDto.PlayerOutOfBounds;
				case BasketballDomain.ActionSubtype.JumpBall:
					return BasketballDto.ActionSubtypeDto.JumpBall;
				case BasketballDomain.ActionSubtype.Personal:
					return BasketballDto.ActionSubtypeDto.Personal;
				case BasketballDomain.ActionSubtype.LooseBall:
					return BasketballDto.ActionSubtypeDto.LooseBall;
				case BasketballDomain.ActionSubtype.DoublePersonal:
					return BasketballDto.ActionSubtypeDto.DoublePersonal;
				// Flagrant1 and Flagrant2 are distinct from Flagrant2Technical further down. Each
				// of the three is matched on its own.
				case BasketballDomain.ActionSubtype.Flagrant1:
					return BasketballDto.ActionSubtypeDto.Flagrant1;
				case BasketballDomain.ActionSubtype.Flagrant2:
					return BasketballDto.ActionSubtypeDto.Flagrant2;
				case BasketballDomain.ActionSubtype.ClassATechnical:
					return BasketballDto.ActionSubtypeDto.ClassATechnical;
				case BasketballDomain.ActionSubtype.ClassACoachTechnical:
					return BasketballDto.ActionSubtypeDto.ClassACoachTechnical;
				case BasketballDomain.ActionSubtype.ClassABenchTechnical:
					return BasketballDto.ActionSubtypeDto.ClassABenchTechnical;
				case BasketballDomain.ActionSubtype.ClassBTechnical:
					return BasketballDto.ActionSubtypeDto.ClassBTechnical;
				case BasketballDomain.ActionSubtype.ClassBCoachTechnical:
					return BasketballDto.ActionSubtypeDto.ClassBCoachTechnical;
				case BasketballDomain.ActionSubtype.ClassBBenchTechnical:
					return BasketballDto.ActionSubtypeDto.ClassBBenchTechnical;
				case BasketballDomain.ActionSubtype.AdministrativeTechnical:
					return BasketballDto.ActionSubtypeDto.AdministrativeTechnical;
				case BasketballDomain.ActionSubtype.DoubleTechnical:
					return BasketballDto.ActionSubtypeDto.DoubleTechnical;
				case BasketballDomain.ActionSubtype.DoubleCoachTechnical:
					return BasketballDto.ActionSubtypeDto.DoubleCoachTechnical;
				case BasketballDomain.ActionSubtype.DoubleBenchTechnical:
					return BasketballDto.ActionSubtypeDto.DoubleBenchTechnical;
				case BasketballDomain.ActionSubtype.Flagrant2Technical:
					return BasketballDto.ActionSubtypeDto.Flagrant2Technical;
				case BasketballDomain.ActionSubtype.ContactDeadBallTechnical:
					return BasketballDto.ActionSubtypeDto.ContactDeadBallTechnical;
				case BasketballDomain.ActionSubtype.IndirectCoachTechnical:
					return BasketballDto.ActionSubtypeDto.IndirectCoachTechnical;
				case BasketballDomain.ActionSubtype.DirectCoachTechnical:
					return BasketballDto.ActionSubtypeDto.DirectCoachTechnical;
				case BasketballDomain.ActionSubtype.PlayerTechnical:
					return BasketballDto.ActionSubtypeDto.PlayerTechnical;
				case BasketballDomain.ActionSubtype.BlockTieUp:
					return BasketballDto.ActionSubtypeDto.BlockTieUp;
				// Any ActionSubtype value without a case lands here, including a number cast to
				// the enum that matches no member. For example, (ActionSubtype)999 produces the
				// message "Specified ActionSubtype value is not supported: 999.", because nameof
				// gives the enum name and an undefined enum value formats as its number.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ActionSubtype)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.CourtAreaDto ToDto(BasketballDomain.CourtArea model)
		{
			// Court areas map one to one by name. Undefined is an explicit member and is not
			// the fallback for unknown values.
			switch (model)
			{
				case BasketballDomain.CourtArea.Undefined:
					return BasketballDto.CourtAreaDto.Undefined;
				case BasketballDomain.CourtArea.UnderBasket:
					return BasketballDto.CourtAreaDto.UnderBasket;
				case BasketballDomain.CourtArea.InThePaint:
					return BasketballDto.CourtAreaDto.InThePaint;
				case BasketballDomain.CourtArea.InsideRightWing:
					return BasketballDto.CourtAreaDto.InsideRightWing;
				case BasketballDomain.CourtArea.InsideRight:
					return BasketballDto.CourtAreaDto.InsideRight;
				case BasketballDomain.CourtArea.InsideCenter:
					return BasketballDto.CourtAreaDto.InsideCenter;
				case BasketballDomain.CourtArea.InsideLeft:
					return BasketballDto.CourtAreaDto.InsideLeft;
				case BasketballDomain.CourtArea.InsideLeftWing:
					return BasketballDto.CourtAreaDto.InsideLeftWing;
				case BasketballDomain.CourtArea.OutsideRightWing:
					return BasketballDto.CourtAreaDto.OutsideRightWing;
				case BasketballDomain.CourtArea.OutsideRight:
					return BasketballDto.CourtAreaDto.OutsideRight;
				case BasketballDomain.CourtArea.OutsideCenter:
					return BasketballDto.CourtAreaDto.OutsideCenter;
				case BasketballDomain.CourtArea.OutsideLeft:
					return BasketballDto.CourtAreaDto.OutsideLeft;
				case BasketballDomain.CourtArea.OutsideLeftWing:
					return BasketballDto.CourtAreaDto.OutsideLeftWing;
				// This is CourtArea.BackCourt. It is matched separately from
				// ActionSubtype.BackCourt, which goes through the ActionSubtype overload.
				case BasketballDomain.CourtArea.BackCourt:
					return BasketballDto.CourtAreaDto.BackCourt;
				// Any court area without a case throws here. Undefined does not absorb it.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.CourtArea)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.GameActionFlagDto ToDto(BasketballDomain.GameActionFlag model)
		{
			// Each case matches exactly one of the nine listed members. There is no None or
			// Unspecified case, so a value equal to none of them, including the enum's default
			// value if no listed member has it, throws below.
			switch (model)
			{
				case BasketballDomain.GameActionFlag.User:
					return BasketballDto.GameActionFlagDto.User;
				case BasketballDomain.GameActionFlag.PlayerNotOnCourt:
					return BasketballDto.GameActionFlagDto.PlayerNotOnCourt;
				case BasketballDomain.GameActionFlag.MissingRebound:
					return BasketballDto.GameActionFlagDto.MissingRebound;
				case BasketballDomain.GameActionFlag.InvalidFreeThrowTeam:
					return BasketballDto.GameActionFlagDto.InvalidFreeThrowTeam;
				case BasketballDomain.GameActionFlag.FreeThrowNotLinkedToFoul:
					return BasketballDto.GameActionFlagDto.FreeThrowNotLinkedToFoul;
				case BasketballDomain.GameActionFlag.PlayerAlreadyOnCourt:
					return BasketballDto.GameActionFlagDto.PlayerAlreadyOnCourt;
				case BasketballDomain.GameActionFlag.RegisteredAheadGameClock:
					return BasketballDto.GameActionFlagDto.RegisteredAheadGameClock;
				case BasketballDomain.GameActionFlag.InvalidBallPossessionForGivenAction:
					return BasketballDto.GameActionFlagDto.InvalidBallPossessionForGivenAction;
				case BasketballDomain.GameActionFlag.EjectedPlayer:
					return BasketballDto.GameActionFlagDto.EjectedPlayer;
				// The exception names GameActionFlag and the rejected value, so an unmapped flag
				// can be seen in the message.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.GameActionFlag)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.MatchInterruptionReasonDto ToDto(BasketballDomain.MatchInterruptionReason model)
		{
			// The interruption reasons map by name. Unspecified is a real member and is not used as a
			// catch-all for values without a case.
			switch (model)
			{
				case BasketballDomain.MatchInterruptionReason.Unspecified:
					return BasketballDto.MatchInterruptionReasonDto.Unspecified;
				case BasketballDomain.MatchInterruptionReason.Equipment:
					return BasketballDto.MatchInterruptionReasonDto.Equipment;
				case BasketballDomain.MatchInterruptionReason.Venue:
					return BasketballDto.MatchInterruptionReasonDto.Venue;
				case BasketballDomain.MatchInterruptionReason.Weather:
					return BasketballDto.MatchInterruptionReasonDto.Weather;
				case BasketballDomain.MatchInterruptionReason.Spectator:
					return BasketballDto.MatchInterruptionReasonDto.Spectator;
				case BasketballDomain.MatchInterruptionReason.Medical:
					return BasketballDto.MatchInterruptionReasonDto.Medical;
				case BasketballDomain.MatchInterruptionReason.PlayUnderReview:
					return BasketballDto.MatchInterruptionReasonDto.PlayUnderReview;
				// A reason without a case throws here rather than being mapped to Unspecified.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.MatchInterruptionReason)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.MatchStartDelayReasonDto ToDto(BasketballDomain.MatchStartDelayReason model)
		{
			// Start-delay reasons are a separate enum from interruption reasons, even though some
			// names such as Weather, Equipment and Venue appear in both. A value must
			// be converted through its own method.
			switch (model)
			{
				case BasketballDomain.MatchStartDelayReason.Unspecified:
					return BasketballDto.MatchStartDelayReasonDto.Unspecified;
				case BasketballDomain.MatchStartDelayReason.PreviousGame:
					return BasketballDto.MatchStartDelayReasonDto.PreviousGame;
				case BasketballDomain.MatchStartDelayReason.TeamLate:
					return BasketballDto.MatchStartDelayReasonDto.TeamLate;
				case BasketballDomain.MatchStartDelayReason.Early:
					return BasketballDto.MatchStartDelayReasonDto.Early;
				case BasketballDomain.MatchStartDelayReason.Equipment:
					return BasketballDto.MatchStartDelayReasonDto.Equipment;
				case BasketballDomain.MatchStartDelayReason.Venue:
					return BasketballDto.MatchStartDelayReasonDto.Venue;
				case BasketballDomain.MatchStartDelayReason.Weather:
					return BasketballDto.MatchStartDelayReasonDto.Weather;
				case BasketballDomain.MatchStartDelayReason.Spectator:
					return BasketballDto.MatchStartDelayReasonDto.Spectator;
				case BasketballDomain.MatchStartDelayReason.Medical:
					return BasketballDto.MatchStartDelayReasonDto.Medical;
				// A start-delay value without a case throws here. It is never routed through the
				// interruption-reason mapping, even when the names match.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.MatchStartDelayReason)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.OfficialTypeDto ToDto(BasketballDomain.OfficialType model)
		{
			// Seven official roles are mapped, each to its same-named DTO member. There is no
			// Unspecified or None case, so any other value, including AsstScorekeeper spelled
			// differently, goes to the default branch.
			switch (model)
			{
				case BasketballDomain.OfficialType.Referee:
					return BasketballDto.OfficialTypeDto.Referee;
				case BasketballDomain.OfficialType.Umpire:
					return BasketballDto.OfficialTypeDto.Umpire;
				case BasketballDomain.OfficialType.Commissioner:
					return BasketballDto.OfficialTypeDto.Commissioner;
				case BasketballDomain.OfficialType.Scorekeeper:
					return BasketballDto.OfficialTypeDto.Scorekeeper;
				case BasketballDomain.OfficialType.AsstScorekeeper:
					return BasketballDto.OfficialTypeDto.AsstScorekeeper;
				case BasketballDomain.OfficialType.Timekeeper:
					return BasketballDto.OfficialTypeDto.Timekeeper;
				case BasketballDomain.OfficialType.TechnicalDelegate:
					return BasketballDto.OfficialTypeDto.TechnicalDelegate;
				// An unmapped OfficialType throws, with the enum name and value in the message.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.OfficialType)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ScoreStatusDto ToDto(BasketballDomain.ScoreStatus model)
		{
			// Only Reliable and Unreliable are accepted. Any other ScoreStatus value throws
			// instead of being treated as one of them.
			switch (model)
			{
				case BasketballDomain.ScoreStatus.Reliable:
					return BasketballDto.ScoreStatusDto.Reliable;
				case BasketballDomain.ScoreStatus.Unreliable:
					return BasketballDto.ScoreStatusDto.Unreliable;
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ScoreStatus)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ScoringPointsDto ToDto(BasketballDomain.ScoringPoints model)
		{
			// ScoringPoints carries only the two- or three-point value. Any other
			// value throws.
			switch (model)
			{
				case BasketballDomain.ScoringPoints.Two:
					return BasketballDto.ScoringPointsDto.Two;
				case BasketballDomain.ScoringPoints.Three:
					return BasketballDto.ScoringPointsDto.Three;
				// For example, a value cast from 1 that is neither Two nor Three ends here with
				// "Specified ScoringPoints value is not supported". Points are never translated as
				// a raw number.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ScoringPoints)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ShotTypeDto ToDto(BasketballDomain.ShotType model)
		{
			// Shot types map one to one by name. Names shared with ActionSubtype, such as Layup,
			// Dunk and Fadeaway, belong to a different enum and are
			// converted through that enum's own overload.
			switch (model)
			{
				case BasketballDomain.ShotType.None:
					return BasketballDto.ShotTypeDto.None;
				case BasketballDomain.ShotType.Dunk:
					return BasketballDto.ShotTypeDto.Dunk;
				case BasketballDomain.ShotType.Layup:
					return BasketballDto.ShotTypeDto.Layup;
				case BasketballDomain.ShotType.Fadeaway:
					return BasketballDto.ShotTypeDto.Fadeaway;
				// ShotType spells these TipIn, JumpShot and AlleyOop. ActionSubtype spells them
				// Tipin, Jumpshot and Alleyoop. Each overload uses its own enum's spelling, so a
				// change to one enum does not carry over to the other.
				case BasketballDomain.ShotType.TipIn:
					return BasketballDto.ShotTypeDto.TipIn;
				case BasketballDomain.ShotType.JumpShot:
					return BasketballDto.ShotTypeDto.JumpShot;
				case BasketballDomain.ShotType.AlleyOop:
					return BasketballDto.ShotTypeDto.AlleyOop;
				case BasketballDomain.ShotType.FloatingJumpShot:
					return BasketballDto.ShotTypeDto.FloatingJumpShot;
				// FadeawayJumpShot is a separate member from Fadeaway above. Both must keep their
				// own cases.
				case BasketballDomain.ShotType.FadeawayJumpShot:
					return BasketballDto.ShotTypeDto.FadeawayJumpShot;
				case BasketballDomain.ShotType.TurnaroundJumpShot:
					return BasketballDto.ShotTypeDto.TurnaroundJumpShot;
				case BasketballDomain.ShotType.StepBackJumpShot:
					return BasketballDto.ShotTypeDto.StepBackJumpShot;
				case BasketballDomain.ShotType.PullUpJumpShot:
					return BasketballDto.ShotTypeDto.PullUpJumpShot;
				case BasketballDomain.ShotType.HookShot:
					return BasketballDto.ShotTypeDto.HookShot;
				case BasketballDomain.ShotType.DrivingLayup:
					return BasketballDto.ShotTypeDto.DrivingLayup;
				case BasketballDomain.ShotType.WrongBasket:
					return BasketballDto.ShotTypeDto.WrongBasket;
				// Any shot type without a case throws here, with the enum name and value in the
				// message. None is not used as a fallback.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ShotType)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.SubstitutionTypeDto ToDto(BasketballDomain.SubstitutionType model)
		{
			// Substitutions distinguish a player coming in from one going out. No other kind is accepted.
			switch (model)
			{
				case BasketballDomain.SubstitutionType.In:
					return BasketballDto.SubstitutionTypeDto.In;
				case BasketballDomain.SubstitutionType.Out:
					return BasketballDto.SubstitutionTypeDto.Out;
				// Any SubstitutionType other than In or Out throws here.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.SubstitutionType)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.TeamIdDto ToDto(BasketballDomain.TeamId model)
		{
			// Unspecified is a mapped member that passes through as is. Only values outside Team1,
			// Team2 and Unspecified reach the exception.
			switch (model)
			{
				case BasketballDomain.TeamId.Unspecified:
					return BasketballDto.TeamIdDto.Unspecified;
				case BasketballDomain.TeamId.Team1:
					return BasketballDto.TeamIdDto.Team1;
				case BasketballDomain.TeamId.Team2:
					return BasketballDto.TeamIdDto.Team2;
				// Anything other than Unspecified, Team1 or Team2 throws here, with the enum name
				// and the value in the message.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.TeamId)} value is not supported: {model}." );
			}
		}
	}
}
