/*
 * Converts basketball foul and jump-ball events between domain models and their data-contract
 * DTOs, as one part of the partial EventDtoTranslator. Each ToDto copies the shared event fields
 * (fixture id, sequence number, UTC time and game action id) and its own fields into a new DTO,
 * then runs SetEventDtoMetadata on it. Each ToModel passes the DTO's values to the domain
 * constructor, sets SequenceNo afterwards and then runs SetEventMetadata. Nested values such as
 * game time, location, team id, position and foul type are converted through the class's other
 * ToDto and ToModel overloads. Every method returns null when given null.
 */
using JetBrains.Annotations;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events;
using QuadeTra.LiveStats.Basketball.Domain.Events.Fouls;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.Core.Util.ExtensionMethods;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

namespace QuadeTra.LiveStats.Basketball.Translators
{
	public partial class EventDtoTranslator : TwoWayTranslatorBase<QuadeTra.LiveStats.Domain.Events.Event, QuadeTra.LiveStats.DataContracts.Events.EventDto>
	{
		/// <summary>
		/// Overloads are picked at compile time by the argument's static type, so the caller must
		/// hold this concrete event type to reach this method. The null guard maps a missing event
		/// to a missing DTO instead of throwing.
		/// </summary>
		private static FoulAwardedWithFreeThrowsEventDto? ToDto([CanBeNull] FoulAwardedWithFreeThrowsEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			// Apply passes the newly built DTO to SetEventDtoMetadata and returns it. This means
			// the metadata step runs only after every property in the initializer has been set.
			return new FoulAwardedWithFreeThrowsEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				FreeThrowCount = model.FreeThrowCount,
				MissedAttemptThreshold = model.MissedAttemptThreshold,
				RaisedByFreeThrowEdit = model.RaisedByFreeThrowEdit,
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// Adds FirstFoulId and PersonId to the shared event fields; neither needs converting.
		/// </summary>
		private static FoulDoubleRegisteredEventDto? ToDto([CanBeNull] FoulDoubleRegisteredEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulDoubleRegisteredEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				FirstFoulId = model.FirstFoulId,
				PersonId = model.PersonId
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// GameTime, Location, TeamId and FoulType are converted through their own overloads, while
		/// PlayerId and the two free-throw numbers are copied as they are.
		/// </summary>
		private static FoulEditedEventDto? ToDto([CanBeNull] FoulEditedEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulEditedEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				GameTime = ToDto(model.GameTime),
				Location = ToDto(model.Location),
				TeamId = ToDto(model.TeamId),
				PlayerId = model.PlayerId,
				FoulType = ToDto(model.FoulType),
				AwardedFreeThrowCount = model.AwardedFreeThrowCount,
				MissedAttemptThreshold = model.MissedAttemptThreshold
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// Maps the same fields as the edited-foul overload, plus Position, which is converted
		/// through its own overload.
		/// </summary>
		private static FoulInsertedEventDto? ToDto([CanBeNull] FoulInsertedEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulInsertedEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				Position = ToDto(model.Position),
				GameTime = ToDto(model.GameTime),
				Location = ToDto(model.Location),
				TeamId = ToDto(model.TeamId),
				PlayerId = model.PlayerId,
				FoulType = ToDto(model.FoulType),
				AwardedFreeThrowCount = model.AwardedFreeThrowCount,
				MissedAttemptThreshold = model.MissedAttemptThreshold
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// Only PlayerId is added to the shared event fields.
		/// </summary>
		private static FoulOnEditedEventDto? ToDto([CanBeNull] FoulOnEditedEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulOnEditedEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				PlayerId = model.PlayerId
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// FoulId and PlayerId are both copied unchanged.
		/// </summary>
		private static FoulOnRegisteredEventDto? ToDto([CanBeNull] FoulOnRegisteredEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulOnRegisteredEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				FoulId = model.FoulId,
				PlayerId = model.PlayerId
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// Unlike the edited and inserted overloads, this one carries no player or free-throw data
		/// but adds the Offensive flag.
		/// </summary>
		private static FoulRegisteredEventDto? ToDto([CanBeNull] FoulRegisteredEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulRegisteredEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				GameTime = ToDto(model.GameTime),
				TeamId = ToDto(model.TeamId),
				FoulType = ToDto(model.FoulType),
				Location = ToDto(model.Location),
				Offensive = model.Offensive
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// Only the foul type is added, converted through the FoulType overload.
		/// </summary>
		private static FoulTypeAssignedEventDto? ToDto([CanBeNull] FoulTypeAssignedEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new FoulTypeAssignedEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				FoulType = ToDto(model.FoulType)
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		private static FoulAllocatedEvent? ToModel([CanBeNull] FoulAllocatedEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// SequenceNo is not a constructor parameter, so it is set in the initializer.
			// SetEventMetadata then runs on the finished event through Apply.
			return new FoulAllocatedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int?)dto.PlayerId)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}
		private static FoulAwardedWithFreeThrowsEvent? ToModel([CanBeNull] FoulAwardedWithFreeThrowsEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// GetValueOrDefault turns an absent FreeThrowCount into its type's default value. For
			// an integer count, a DTO with no count therefore builds an event with 0 free throws
			// rather than failing.
			return new FoulAwardedWithFreeThrowsEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FreeThrowCount.GetValueOrDefault(), dto.MissedAttemptThreshold, dto.RaisedByFreeThrowEdit)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulDoubleRegisteredEvent? ToModel([CanBeNull] FoulDoubleRegisteredEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// The arguments are positional, so their order must follow the
			// FoulDoubleRegisteredEvent constructor: first foul id, then the person id cast to
			// int.
			return new FoulDoubleRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FirstFoulId, (int)dto.PersonId)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulEditedEvent? ToModel([CanBeNull] FoulEditedEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// Nested DTO values are converted back through the matching ToModel overloads before
			// reaching the constructor. The order is game time, location, team, player, foul type,
			// free-throw count and threshold.
			return new FoulEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.Location), ToModel(dto.TeamId), (int?)dto.PlayerId, ToModel(dto.FoulType), dto.AwardedFreeThrowCount, dto.MissedAttemptThreshold)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulInsertedEvent? ToModel([CanBeNull] FoulInsertedEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// Here Position comes right after the game action id and ahead of game time. Keep this
			// order in step with the FoulInsertedEvent constructor.
			return new FoulInsertedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.Position), ToModel(dto.GameTime), ToModel(dto.Location), ToModel(dto.TeamId), (int?)dto.PlayerId, ToModel(dto.FoulType), dto.AwardedFreeThrowCount, dto.MissedAttemptThreshold)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulOnEditedEvent? ToModel([CanBeNull] FoulOnEditedEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			return new FoulOnEditedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, (int)dto.PlayerId)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulOnRegisteredEvent? ToModel([CanBeNull] FoulOnRegisteredEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// FoulId passes through unchanged; only the player id is cast.
			return new FoulOnRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, dto.FoulId, (int)dto.PlayerId)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulRegisteredEvent? ToModel([CanBeNull] FoulRegisteredEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// The constructor order here is game time, team, foul type, then location. The edited
			// and inserted events differ, taking location before team, so swapping these arguments
			// would silently mismatch fields of compatible types.
			return new FoulRegisteredEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.GameTime), ToModel(dto.TeamId), ToModel(dto.FoulType), ToModel(dto.Location), dto.Offensive)
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		private static FoulTypeAssignedEvent? ToModel([CanBeNull] FoulTypeAssignedEventDto? dto)
		{
			if (dto == null)
			{
				return null;
			}

			// The foul type is the only nested value and is converted before construction.
			return new FoulTypeAssignedEvent(dto.FixtureId, dto.UtcEventTime, dto.GameActionId, ToModel(dto.FoulType))
			{
				SequenceNo = dto.SequenceNo,
			}.Apply(vo => SetEventMetadata(dto, vo));
		}

		/// <summary>
		/// Maps a value object rather than an event, so no event metadata step is applied. Only the
		/// rebound, turnover and steal team ids are converted, each through the team-id overload.
		/// </summary>
		private static DataContracts.Events.JumpBalls.JumpBallSituationResolutionPlayerRequestDto? ToDto([CanBeNull] Domain.Events.JumpBalls.JumpBallSituationResolutionPlayerRequest? model)
		{
			if (model == null)
			{
				return null;
			}

			return new DataContracts.Events.JumpBalls.JumpBallSituationResolutionPlayerRequestDto
			{
				ReboundTeamId = ToDto(model.ReboundTeamId),
				TurnoverTeamId = ToDto(model.TurnoverTeamId),
				StealTeamId = ToDto(model.StealTeamId),
			};
		}

		/// <summary>
		/// The player ids for both teams are copied as they are; only the winning team id needs
		/// conversion.
		/// </summary>
		private static DataContracts.Events.JumpBalls.JumpBallEditedEventDto? ToDto([CanBeNull] Domain.Events.JumpBalls.JumpBallEditedEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new DataContracts.Events.JumpBalls.JumpBallEditedEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				Team1PlayerId = model.Team1PlayerId,
				Team2PlayerId = model.Team2PlayerId,
				WinnerTeamId = ToDto(model.WinnerTeamId),
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// The winning and losing ids are copied unchanged, while game time and winner team go
		/// through their overloads.
		/// </summary>
		private static DataContracts.Events.JumpBalls.JumpBallRecoveredEventDto? ToDto([CanBeNull] Domain.Events.JumpBalls.JumpBallRecoveredEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new DataContracts.Events.JumpBalls.JumpBallRecoveredEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				GameTime = ToDto(model.GameTime),
				JumpBallWonId = model.JumpBallWonId,
				JumpBallLostId = model.JumpBallLostId,
				WinnerTeamId = ToDto(model.WinnerTeamId),
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}

		/// <summary>
		/// Carries only the shared event fields plus the converted game time.
		/// </summary>
		private static DataContracts.Events.JumpBalls.JumpBallRegisteredEventDto? ToDto([CanBeNull] Domain.Events.JumpBalls.JumpBallRegisteredEvent? model)
		{
			if (model == null)
			{
				return null;
			}

			return new DataContracts.Events.JumpBalls.JumpBallRegisteredEventDto
			{
				FixtureId = model.FixtureId,
				SequenceNo = model.SequenceNo,
				UtcEventTime = model.UtcEventTime,
				GameActionId = model.GameActionId,
				GameTime = ToDto(model.GameTime),
			}.Apply(dto => SetEventDtoMetadata(model, dto));
		}
	}
}
