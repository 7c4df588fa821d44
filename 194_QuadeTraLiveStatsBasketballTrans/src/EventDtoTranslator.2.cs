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
			var metadata = model.Metadata;

			if (metadata != null)
			{
				// Metadata is optional on the model. When it is null, CommandId, CorrelationId and
				// UserId keep whatever values the DTO already holds, so a fresh DTO keeps its
				// default values and a reused DTO keeps stale ones.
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
			// Metadata is always built, even when all three DTO fields are unset. So after
			// translation the model never lacks metadata, unlike the other direction, which
			// tolerates a null Metadata.
			var metadata = new EventMetadata(dto.CommandId, dto.CorrelationId, dto.UserId );

			// This replaces any metadata the model already carries with the values taken from the
			// DTO.
			model.SetMetadata( metadata );
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ActionSubtypeDto ToDto(BasketballDomain.ActionSubtype model)
		{
			// Each domain subtype maps to the DTO member of the same name, matched by name and not
			// by numeric value. The two enums may therefore number their members differently
			// without breaking the translation.
			switch (model)
			{
				case BasketballDomain.ActionSubtype.NotApplicable:
					return BasketballDto.ActionSubtypeDto.NotApplicable;
				case BasketballDomain.ActionSubtype.Layup:
					return BasketballDto.ActionSubtypeDto.Layup;
				case BasketballDomain.ActionSubtype.DunkreverseDunk:
					return BasketballDto.ActionSubtypeDto.DunkreverseDunk;
				case BasketballDomain.ActionSubtype.Standard:
					return BasketballDto.ActionSubtypeDto.Standard;
				case BasketballDomain.ActionSubtype.Catchandshoot:
					return BasketballDto.ActionSubtypeDto.Catchandshoot;
				case BasketballDomain.ActionSubtype.Flip:
					return BasketballDto.ActionSubtypeDto.Flip;
				case BasketballDomain.ActionSubtype.HookFadeaway:
					return BasketballDto.ActionSubtypeDto.HookFadeaway;
				case BasketballDomain.ActionSubtype.Finger:
					return BasketballDto.ActionSubtypeDto.Finger;
				case BasketballDomain.ActionSubtype.Behindthehead:
					return BasketballDto.ActionSubtypeDto.Behindthehead;
				case BasketballDomain.ActionSubtype.Stepback:
					return BasketballDto.ActionSubtypeDto.Stepback;
				case BasketballDomain.ActionSubtype.Powerdive:
					return BasketballDto.ActionSubtypeDto.Powerdive;
				case BasketballDomain.ActionSubtype.Fadeaway:
					return BasketballDto.ActionSubtypeDto.Fadeaway;
				case BasketballDomain.ActionSubtype.JumpSideWay:
					return BasketballDto.ActionSubtypeDto.JumpSideWay;
				case BasketballDomain.ActionSubtype.Pullup:
					return BasketballDto.ActionSubtypeDto.Pullup;
				case BasketballDomain.ActionSubtype.Reverselayup:
					return BasketballDto.ActionSubtypeDto.Reverselayup;
				case BasketballDomain.ActionSubtype.Runningshot:
					return BasketballDto.ActionSubtypeDto.Runningshot;
				case BasketballDomain.ActionSubtype.Tipin:
					return BasketballDto.ActionSubtypeDto.Tipin;
				case BasketballDomain.ActionSubtype.Alleyoop:
					return BasketballDto.ActionSubtypeDto.Alleyoop;
				case BasketballDomain.ActionSubtype.Jumpballairball:
					return BasketballDto.ActionSubtypeDto.Jumpballairball;
				case BasketballDomain.ActionSubtype.Dunk:
					return BasketballDto.ActionSubtypeDto.Dunk;
				case BasketballDomain.ActionSubtype.Hookshot:
					return BasketballDto.ActionSubtypeDto.Hookshot;
				case BasketballDomain.ActionSubtype.Step:
					return BasketballDto.ActionSubtypeDto.Step;
				case BasketballDomain.ActionSubtype.Dribble:
					return BasketballDto.ActionSubtypeDto.Dribble;
				case BasketballDomain.ActionSubtype.Reboundoffensive:
					return BasketballDto.ActionSubtypeDto.Reboundoffensive;
				case BasketballDomain.ActionSubtype.Rebounddefensive:
					return BasketballDto.ActionSubtypeDto.Rebounddefensive;
				case BasketballDomain.ActionSubtype.Reboundprimary:
					return BasketballDto.ActionSubtypeDto.Reboundprimary;
				case BasketballDomain.ActionSubtype.Reboundtipin:
					return BasketballDto.ActionSubtypeDto.Reboundtipin;
				case BasketballDomain.ActionSubtype.Overthebackball:
					return BasketballDto.ActionSubtypeDto.Overthebackball;
				case BasketballDomain.ActionSubtype.Shotclockviolation:
					return BasketballDto.ActionSubtypeDto.Shotclockviolation;
				case BasketballDomain.ActionSubtype.Aggregated:
					return BasketballDto.ActionSubtypeDto.Aggregated;
				case BasketballDomain.ActionSubtype.Backcourt:
					return BasketballDto.ActionSubtypeDto.Backcourt;
				case BasketballDomain.ActionSubtype.LaneBasketinterference:
					return BasketballDto.ActionSubtypeDto.LaneBasketinterference;
				case BasketballDomain.ActionSubtype.Jumpballplays:
					return BasketballDto.ActionSubtypeDto.Jumpballplays;
				case BasketballDomain.ActionSubtype.Nowhistle:
					return BasketballDto.ActionSubtypeDto.Nowhistle;
				case BasketballDomain.ActionSubtype.InbTenseconds:
					return BasketballDto.ActionSubtypeDto.InbTenseconds;
				case BasketballDomain.ActionSubtype.Illegaldefense:
					return BasketballDto.ActionSubtypeDto.Illegaldefense;
				case BasketballDomain.ActionSubtype.Illegalscreen:
					return BasketballDto.ActionSubtypeDto.Illegalscreen;
				case BasketballDomain.ActionSubtype.Excessesoftime:
					return BasketballDto.ActionSubtypeDto.Excessesoftime;
				case BasketballDomain.ActionSubtype.DefensiveGoaltending:
					return BasketballDto.ActionSubtypeDto.DefensiveGoaltending;
				case BasketballDomain.ActionSubtype.Guarding:
					return BasketballDto.ActionSubtypeDto.Guarding;
				case BasketballDomain.ActionSubtype.Falsecontact:
					return BasketballDto.ActionSubtypeDto.Falsecontact;
				case BasketballDomain.ActionSubtype.Travelingonball:
					return BasketballDto.ActionSubtypeDto.Travelingonball;
				case BasketballDomain.ActionSubtype.Doubledribble:
					return BasketballDto.ActionSubtypeDto.Doubledribble;
				case BasketballDomain.ActionSubtype.Pickorscreenoffensive:
					return BasketballDto.ActionSubtypeDto.Pickorscreenoffensive;
				case BasketballDomain.ActionSubtype.OutofboundsonClock:
					return BasketballDto.ActionSubtypeDto.OutofboundsonClock;
				case BasketballDomain.ActionSubtype.OutofboundsoffClock:
					return BasketballDto.ActionSubtypeDto.OutofboundsoffClock;
				case BasketballDomain.ActionSubtype.Jumpballovertime:
					return BasketballDto.ActionSubtypeDto.Jumpballovertime;
				case BasketballDomain.ActionSubtype.Kicked:
					return BasketballDto.ActionSubtypeDto.Kicked;
				case BasketballDomain.ActionSubtype.Fingerroll:
					return BasketballDto.ActionSubtypeDto.Fingerroll;
				case BasketballDomain.ActionSubtype.Loose:
					return BasketballDto.ActionSubtypeDto.Loose;
				case BasketballDomain.ActionSubtype.Lost:
					return BasketballDto.ActionSubtypeDto.Lost;
				case BasketballDomain.ActionSubtype.General:
					return BasketballDto.ActionSubtypeDto.General;
				case BasketballDomain.ActionSubtype.Hasty:
					return BasketballDto.ActionSubtypeDto.Hasty;
				case BasketballDomain.ActionSubtype.Physical:
					return BasketballDto.ActionSubtypeDto.Physical;
				case BasketballDomain.ActionSubtype.Backcourtsteal:
					return BasketballDto.ActionSubtypeDto.Backcourtsteal;
				case BasketballDomain.ActionSubtype.Regular:
					return BasketballDto.ActionSubtypeDto.Regular;
				case BasketballDomain.ActionSubtype.Coachrequest:
					return BasketballDto.ActionSubtypeDto.Coachrequest;
				case BasketballDomain.ActionSubtype.Dead:
					return BasketballDto.ActionSubtypeDto.Dead;
				case BasketballDomain.ActionSubtype.Technicalexcludingcoachrequest:
					return BasketballDto.ActionSubtypeDto.Technicalexcludingcoachrequest;
				case BasketballDomain.ActionSubtype.JumpballATbasket:
					return BasketballDto.ActionSubtypeDto.JumpballATbasket;
				case BasketballDomain.ActionSubtype.JumpballorPossession:
					return BasketballDto.ActionSubtypeDto.JumpballorPossession;
				case BasketballDomain.ActionSubtype.Backcourtviolation:
					return BasketballDto.ActionSubtypeDto.Backcourtviolation;
				case BasketballDomain.ActionSubtype.Threeseconds:
					return BasketballDto.ActionSubtypeDto.Threeseconds;
				case BasketballDomain.ActionSubtype.Spinmoveonpostup:
					return BasketballDto.ActionSubtypeDto.Spinmoveonpostup;
				case BasketballDomain.ActionSubtype.BackdownOnpostup:
					return BasketballDto.ActionSubtypeDto.BackdownOnpostup;
				case BasketballDomain.ActionSubtype.Heldball:
					return BasketballDto.ActionSubtypeDto.Heldball;
				case BasketballDomain.ActionSubtype.Loosefouls:
					return BasketballDto.ActionSubtypeDto.Loosefouls;
				case BasketballDomain.ActionSubtype.Benchtechnical:
					return BasketballDto.ActionSubtypeDto.Benchtechnical;
				case BasketballDomain.ActionSubtype.Coachtechnical:
					return BasketballDto.ActionSubtypeDto.Coachtechnical;
				case BasketballDomain.ActionSubtype.Personal:
					return BasketballDto.ActionSubtypeDto.Personal;
				case BasketballDomain.ActionSubtype.Laneviolation:
					return BasketballDto.ActionSubtypeDto.Laneviolation;
				case BasketballDomain.ActionSubtype.Unsportsmanlike:
					return BasketballDto.ActionSubtypeDto.Unsportsmanlike;
				case BasketballDomain.ActionSubtype.Disqualifying:
					return BasketballDto.ActionSubtypeDto.Disqualifying;
				case BasketballDomain.ActionSubtype.Overtimeperiodbeginning:
					return BasketballDto.ActionSubtypeDto.Overtimeperiodbeginning;
				// A subtype added to the domain enum without a case here reaches this default.
				// Translating an event with it then throws instead of sending a wrong or default
				// subtype. When extending the enum, add the case here and in the reverse
				// translation.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ActionSubtype)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.CourtAreaDto ToDto(BasketballDomain.CourtArea model)
		{
			// Court areas map one to one by name. NotApplicable is an explicit member and is not
			// the fallback for unknown values.
			switch (model)
			{
				case BasketballDomain.CourtArea.NotApplicable:
					return BasketballDto.CourtAreaDto.NotApplicable;
				case BasketballDomain.CourtArea.Restrictedarea:
					return BasketballDto.CourtAreaDto.Restrictedarea;
				case BasketballDomain.CourtArea.Paint:
					return BasketballDto.CourtAreaDto.Paint;
				case BasketballDomain.CourtArea.Lane:
					return BasketballDto.CourtAreaDto.Lane;
				case BasketballDomain.CourtArea.Twopoint:
					return BasketballDto.CourtAreaDto.Twopoint;
				case BasketballDomain.CourtArea.Threepointarc:
					return BasketballDto.CourtAreaDto.Threepointarc;
				case BasketballDomain.CourtArea.Elbow:
					return BasketballDto.CourtAreaDto.Elbow;
				case BasketballDomain.CourtArea.Threepointcornerleft:
					return BasketballDto.CourtAreaDto.Threepointcornerleft;
				case BasketballDomain.CourtArea.Threepointcornerright:
					return BasketballDto.CourtAreaDto.Threepointcornerright;
				case BasketballDomain.CourtArea.Freethrowline:
					return BasketballDto.CourtAreaDto.Freethrowline;
				case BasketballDomain.CourtArea.Backcourt:
					return BasketballDto.CourtAreaDto.Backcourt;
				case BasketballDomain.CourtArea.Beyondhalfway:
					return BasketballDto.CourtAreaDto.Beyondhalfway;
				case BasketballDomain.CourtArea.Fullcourt:
					return BasketballDto.CourtAreaDto.Fullcourt;
				case BasketballDomain.CourtArea.Halfcourt:
					return BasketballDto.CourtAreaDto.Halfcourt;
				// An unmapped or out-of-range CourtArea, such as a value cast from an integer,
				// throws NotSupportedException rather than being coerced to NotApplicable.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.CourtArea)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.GameActionFlagDto ToDto(BasketballDomain.GameActionFlag model)
		{
			// Flags are mapped one value at a time by exact match. A value that combines several
			// members bitwise matches no case and falls through to the exception.
			switch (model)
			{
				case BasketballDomain.GameActionFlag.Fromturnover:
					return BasketballDto.GameActionFlagDto.Fromturnover;
				case BasketballDomain.GameActionFlag.Timerstopped:
					return BasketballDto.GameActionFlagDto.Timerstopped;
				case BasketballDomain.GameActionFlag.Fastbreak:
					return BasketballDto.GameActionFlagDto.Fastbreak;
				case BasketballDomain.GameActionFlag.NotApplicable:
					return BasketballDto.GameActionFlagDto.NotApplicable;
				case BasketballDomain.GameActionFlag.Secondchance:
					return BasketballDto.GameActionFlagDto.Secondchance;
				case BasketballDomain.GameActionFlag.Timerrestarted:
					return BasketballDto.GameActionFlagDto.Timerrestarted;
				case BasketballDomain.GameActionFlag.Lefthanded:
					return BasketballDto.GameActionFlagDto.Lefthanded;
				case BasketballDomain.GameActionFlag.Shotclockstartedstopped:
					return BasketballDto.GameActionFlagDto.Shotclockstartedstopped;
				case BasketballDomain.GameActionFlag.Righthanded:
					return BasketballDto.GameActionFlagDto.Righthanded;
				// Any flag without an explicit case, including combined values, fails the whole
				// translation here.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.GameActionFlag)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.MatchInterruptionReasonDto ToDto(BasketballDomain.MatchInterruptionReason model)
		{
			// The interruption reasons map by name. Other is a real member and is not used as a
			// catch-all for values without a case.
			switch (model)
			{
				case BasketballDomain.MatchInterruptionReason.Weather:
					return BasketballDto.MatchInterruptionReasonDto.Weather;
				case BasketballDomain.MatchInterruptionReason.Injury:
					return BasketballDto.MatchInterruptionReasonDto.Injury;
				case BasketballDomain.MatchInterruptionReason.Technical:
					return BasketballDto.MatchInterruptionReasonDto.Technical;
				case BasketballDomain.MatchInterruptionReason.CrowdTrouble:
					return BasketballDto.MatchInterruptionReasonDto.CrowdTrouble;
				case BasketballDomain.MatchInterruptionReason.Equipment:
					return BasketballDto.MatchInterruptionReasonDto.Equipment;
				case BasketballDomain.MatchInterruptionReason.Lighting:
					return BasketballDto.MatchInterruptionReasonDto.Lighting;
				case BasketballDomain.MatchInterruptionReason.Other:
					return BasketballDto.MatchInterruptionReasonDto.Other;
				// The default applies only to values that are not among the seven members listed
				// here.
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
			// names such as Weather, Technical, Equipment and Other appear in both. A value must
			// be converted through its own method.
			switch (model)
			{
				case BasketballDomain.MatchStartDelayReason.Weather:
					return BasketballDto.MatchStartDelayReasonDto.Weather;
				case BasketballDomain.MatchStartDelayReason.TeamLate:
					return BasketballDto.MatchStartDelayReasonDto.TeamLate;
				case BasketballDomain.MatchStartDelayReason.OfficialsLate:
					return BasketballDto.MatchStartDelayReasonDto.OfficialsLate;
				case BasketballDomain.MatchStartDelayReason.Technical:
					return BasketballDto.MatchStartDelayReasonDto.Technical;
				case BasketballDomain.MatchStartDelayReason.Equipment:
					return BasketballDto.MatchStartDelayReasonDto.Equipment;
				case BasketballDomain.MatchStartDelayReason.CourtCondition:
					return BasketballDto.MatchStartDelayReasonDto.CourtCondition;
				case BasketballDomain.MatchStartDelayReason.Security:
					return BasketballDto.MatchStartDelayReasonDto.Security;
				case BasketballDomain.MatchStartDelayReason.Broadcast:
					return BasketballDto.MatchStartDelayReasonDto.Broadcast;
				case BasketballDomain.MatchStartDelayReason.Other:
					return BasketballDto.MatchStartDelayReasonDto.Other;
				// A start-delay reason with no case here throws instead of being mapped to Other.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.MatchStartDelayReason)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.OfficialTypeDto ToDto(BasketballDomain.OfficialType model)
		{
			// Official roles map by name. There is no neutral member, so every value must have an
			// explicit case here.
			switch (model)
			{
				case BasketballDomain.OfficialType.FirstReferee:
					return BasketballDto.OfficialTypeDto.FirstReferee;
				case BasketballDomain.OfficialType.SecondReferee:
					return BasketballDto.OfficialTypeDto.SecondReferee;
				case BasketballDomain.OfficialType.Timekeeper:
					return BasketballDto.OfficialTypeDto.Timekeeper;
				case BasketballDomain.OfficialType.Scorer:
					return BasketballDto.OfficialTypeDto.Scorer;
				case BasketballDomain.OfficialType.Shotclockoperator:
					return BasketballDto.OfficialTypeDto.Shotclockoperator;
				case BasketballDomain.OfficialType.AssistantScorer:
					return BasketballDto.OfficialTypeDto.AssistantScorer;
				case BasketballDomain.OfficialType.Commissioner:
					return BasketballDto.OfficialTypeDto.Commissioner;
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.OfficialType)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ScoreStatusDto ToDto(BasketballDomain.ScoreStatus model)
		{
			// The score status has only two known states. Any other value, including the default
			// of an unset field if it falls outside them, throws.
			switch (model)
			{
				case BasketballDomain.ScoreStatus.Unconfirmed:
					return BasketballDto.ScoreStatusDto.Unconfirmed;
				case BasketballDomain.ScoreStatus.Confirmed:
					return BasketballDto.ScoreStatusDto.Confirmed;
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ScoreStatus)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.ScoringPointsDto ToDto(BasketballDomain.ScoringPoints model)
		{
			// ScoringPoints carries only the made or missed outcome and no point value. Any other
			// value throws.
			switch (model)
			{
				case BasketballDomain.ScoringPoints.Made:
					return BasketballDto.ScoringPointsDto.Made;
				case BasketballDomain.ScoringPoints.Missed:
					return BasketballDto.ScoringPointsDto.Missed;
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
			// Dunk, Hookshot, Tipin, Alleyoop and Fadeaway, belong to a different enum and are
			// converted through that enum's own overload.
			switch (model)
			{
				case BasketballDomain.ShotType.Threepointshot:
					return BasketballDto.ShotTypeDto.Threepointshot;
				case BasketballDomain.ShotType.Freethrow:
					return BasketballDto.ShotTypeDto.Freethrow;
				case BasketballDomain.ShotType.Jumpshot:
					return BasketballDto.ShotTypeDto.Jumpshot;
				case BasketballDomain.ShotType.Layup:
					return BasketballDto.ShotTypeDto.Layup;
				case BasketballDomain.ShotType.Dunk:
					return BasketballDto.ShotTypeDto.Dunk;
				case BasketballDomain.ShotType.Goaltending:
					return BasketballDto.ShotTypeDto.Goaltending;
				case BasketballDomain.ShotType.Hookshot:
					return BasketballDto.ShotTypeDto.Hookshot;
				case BasketballDomain.ShotType.Tipin:
					return BasketballDto.ShotTypeDto.Tipin;
				case BasketballDomain.ShotType.Twopointshot:
					return BasketballDto.ShotTypeDto.Twopointshot;
				case BasketballDomain.ShotType.Fadeaway:
					return BasketballDto.ShotTypeDto.Fadeaway;
				case BasketballDomain.ShotType.Floater:
					return BasketballDto.ShotTypeDto.Floater;
				case BasketballDomain.ShotType.Alleyoop:
					return BasketballDto.ShotTypeDto.Alleyoop;
				case BasketballDomain.ShotType.Putback:
					return BasketballDto.ShotTypeDto.Putback;
				case BasketballDomain.ShotType.Bankshot:
					return BasketballDto.ShotTypeDto.Bankshot;
				case BasketballDomain.ShotType.Heave:
					return BasketballDto.ShotTypeDto.Heave;
				// An unmapped shot type throws NotSupportedException, which aborts translation of
				// the whole event rather than dropping just the shot type.
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.ShotType)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.SubstitutionTypeDto ToDto(BasketballDomain.SubstitutionType model)
		{
			// Substitutions distinguish a player from an official. No other kind is accepted.
			switch (model)
			{
				case BasketballDomain.SubstitutionType.Player:
					return BasketballDto.SubstitutionTypeDto.Player;
				case BasketballDomain.SubstitutionType.Official:
					return BasketballDto.SubstitutionTypeDto.Official;
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.SubstitutionType)} value is not supported: {model}." );
			}
		}

		/**
		 * Translates from the Domain model to the DataContracts.
		 */
		private static BasketballDto.TeamIdDto ToDto(BasketballDomain.TeamId model)
		{
			// Unknown is a mapped member that passes through as is. Only values outside HomeTeam,
			// AwayTeam and Unknown reach the exception.
			switch (model)
			{
				case BasketballDomain.TeamId.HomeTeam:
					return BasketballDto.TeamIdDto.HomeTeam;
				case BasketballDomain.TeamId.AwayTeam:
					return BasketballDto.TeamIdDto.AwayTeam;
				case BasketballDomain.TeamId.Unknown:
					return BasketballDto.TeamIdDto.Unknown;
				default:
					throw new NotSupportedException( $"Specified {nameof(BasketballDomain.TeamId)} value is not supported: {model}." );
			}
		}
	}
}
