/*
 * Converts jump-ball and match-state events between domain Event objects and their EventDto
 * counterparts, with one private static overload per concrete event type in this partial
 * translator. Each ToDto copies the fixture, sequence and time fields into a new DTO, converts
 * nested values through other ToDto overloads, and then calls SetEventDtoMetadata. Each ToModel
 * builds the domain event through its constructor with named arguments, assigns SequenceNo in an
 * object initializer, and then calls SetEventMetadata. Every method here returns null for null
 * input instead of throwing. The compile-time type of the argument decides which overload runs.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Events.MatchStateControl;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        /// <summary>
        /// GameTime and Reason are converted by other ToDto overloads that are picked by the
        /// property types. SetEventDtoMetadata runs only after the initializer has filled the DTO,
        /// so it sees a fully populated object.
        /// </summary>
        private static JumpBallSituationEditedEventDto ToDto(JumpBallSituationEditedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            JumpBallSituationEditedEventDto dto = new JumpBallSituationEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                GameActionId = model.GameActionId,
                UtcEventTime = model.UtcEventTime,
                GameTime = ToDto(model.GameTime),
                Reason = ToDto(model.Reason),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Like the edited-situation conversion, but it also carries BallAwardedTeamId and the
        /// nested PlayerRequest, each through its own ToDto overload.
        /// </summary>
        private static JumpBallSituationRegisteredEventDto ToDto(JumpBallSituationRegisteredEvent model)
        {
            if (model == null)
            {
                return null;
            }
            JumpBallSituationRegisteredEventDto dto = new JumpBallSituationRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                GameActionId = model.GameActionId,
                UtcEventTime = model.UtcEventTime,
                GameTime = ToDto(model.GameTime),
                Reason = ToDto(model.Reason),
                BallAwardedTeamId = ToDto(model.BallAwardedTeamId),
                PlayerRequest = ToDto(model.PlayerRequest),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Only the fixture, sequence, time and the two player ids are copied; no GameActionId or
        /// GameTime is set on this DTO. The player ids are assigned directly, without conversion.
        /// </summary>
        private static PlayersForJumpBallSelectedEventDto ToDto(PlayersForJumpBallSelectedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            PlayersForJumpBallSelectedEventDto dto = new PlayersForJumpBallSelectedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1PlayerId = model.Team1PlayerId,
                Team2PlayerId = model.Team2PlayerId,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// The three team ids are passed by position in the order rebound, turnover, steal.
        /// Reordering these arguments would pair values with the wrong constructor parameters, and
        /// the compiler would not catch it if the parameter types match.
        /// </summary>
        private static JumpBallSituationResolutionPlayerRequest ToModel(JumpBallSituationResolutionPlayerRequestDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            return new JumpBallSituationResolutionPlayerRequest(ToModel(dto.ReboundTeamId), ToModel(dto.TurnoverTeamId), ToModel(dto.StealTeamId));
        }
        /// <summary>
        /// The explicit (int) casts turn the DTO's player id values into the int arguments the
        /// constructor takes. No game time is passed for this event. SequenceNo is not a
        /// constructor argument, so it is assigned in the initializer after construction.
        /// </summary>
        private static JumpBallEditedEvent ToModel(JumpBallEditedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            JumpBallEditedEvent model = new JumpBallEditedEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                gameActionId: dto.GameActionId,
                team1PlayerId: (int)dto.Team1PlayerId,
                team2PlayerId: (int)dto.Team2PlayerId,
                winnerTeamId: ToModel(dto.WinnerTeamId)
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            // Metadata is applied last, to the already constructed model, matching the order used
            // in every other ToModel here.
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// JumpBallWonId and JumpBallLostId are passed through unchanged, while WinnerTeamId and
        /// GameTime go through ToModel overloads.
        /// </summary>
        private static JumpBallRecoveredEvent ToModel(JumpBallRecoveredEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            JumpBallRecoveredEvent model = new JumpBallRecoveredEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                gameActionId: dto.GameActionId,
                gameTime: ToModel(dto.GameTime),
                jumpBallWonId: dto.JumpBallWonId,
                jumpBallLostId: dto.JumpBallLostId,
                winnerTeamId: ToModel(dto.WinnerTeamId)
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Only fixture, time, action id and converted game time reach the constructor. Any other
        /// DTO data is not read here.
        /// </summary>
        private static JumpBallRegisteredEvent ToModel(JumpBallRegisteredEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            JumpBallRegisteredEvent model = new JumpBallRegisteredEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                gameActionId: dto.GameActionId,
                gameTime: ToModel(dto.GameTime)
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Mirror of the ToDto for the edited situation: GameTime and Reason are converted back
        /// through ToModel overloads.
        /// </summary>
        private static JumpBallSituationEditedEvent ToModel(JumpBallSituationEditedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            JumpBallSituationEditedEvent model = new JumpBallSituationEditedEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                gameActionId: dto.GameActionId,
                gameTime: ToModel(dto.GameTime),
                reason: ToModel(dto.Reason)
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Mirror of the registered-situation ToDto. PlayerRequest is rebuilt by the request
        /// converter above, so a null request in the DTO yields a null request argument.
        /// </summary>
        private static JumpBallSituationRegisteredEvent ToModel(JumpBallSituationRegisteredEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            JumpBallSituationRegisteredEvent model = new JumpBallSituationRegisteredEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                gameActionId: dto.GameActionId,
                gameTime: ToModel(dto.GameTime),
                reason: ToModel(dto.Reason),
                ballAwardedTeamId: ToModel(dto.BallAwardedTeamId),
                playerRequest: ToModel(dto.PlayerRequest)
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Mirror of the players-selected ToDto. There is no gameActionId argument, and the player
        /// ids are cast to int as in the jump-ball edit conversion.
        /// </summary>
        private static PlayersForJumpBallSelectedEvent ToModel(PlayersForJumpBallSelectedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            PlayersForJumpBallSelectedEvent model = new PlayersForJumpBallSelectedEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                team1PlayerId: (int)dto.Team1PlayerId,
                team2PlayerId: (int)dto.Team2PlayerId
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// ActionId is always written as null because nothing on the domain event is read for it.
        /// Example: a model with SequenceNo 7 gives a DTO with SequenceNo 7 and ActionId null.
        /// </summary>
        private static MatchCancelledEventDto ToDto(MatchCancelledEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchCancelledEventDto dto = new MatchCancelledEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// ActionId is fixed to null and FlaggedActionsCount to 0, whatever the model holds. A
        /// completed event with SequenceNo 12 therefore becomes a DTO with SequenceNo 12, ActionId
        /// null and FlaggedActionsCount 0, and ToModel below brings back only the fixture, sequence
        /// and time.
        /// </summary>
        private static MatchCompletedEventDto ToDto(MatchCompletedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchCompletedEventDto dto = new MatchCompletedEventDto
            {
                ActionId = null,
                FlaggedActionsCount = 0,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Carries only the fixture, sequence and time; this DTO gets no ActionId assignment.
        /// </summary>
        private static MatchDelayCanceledEventDto ToDto(MatchDelayCanceledEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchDelayCanceledEventDto dto = new MatchDelayCanceledEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Delay is copied as is, while DelayReason is converted by its own ToDto overload.
        /// </summary>
        private static MatchDelayedEventDto ToDto(MatchDelayedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchDelayedEventDto dto = new MatchDelayedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Delay = model.Delay,
                DelayReason = ToDto(model.DelayReason),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Same shape as the cancelled and started conversions: ActionId is set to null explicitly
        /// and only the identity and time fields are copied.
        /// </summary>
        private static MatchFinishedEventDto ToDto(MatchFinishedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchFinishedEventDto dto = new MatchFinishedEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// PeriodClockTime and Delay are copied unchanged. Only InterruptionReason goes through a
        /// nested converter, and ActionId is forced to null.
        /// </summary>
        private static MatchInterruptedEventDto ToDto(MatchInterruptedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchInterruptedEventDto dto = new MatchInterruptedEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                PeriodClockTime = model.PeriodClockTime,
                Delay = model.Delay,
                InterruptionReason = ToDto(model.InterruptionReason),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Carries only the fixture, sequence and event time into the DTO.
        /// </summary>
        private static MatchRescheduledEventDto ToDto(MatchRescheduledEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchRescheduledEventDto dto = new MatchRescheduledEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Carries only the fixture, sequence and event time.
        /// </summary>
        private static MatchResultProtestedEventDto ToDto(MatchResultProtestedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchResultProtestedEventDto dto = new MatchResultProtestedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// ActionId is set to null explicitly, as in the other match-state DTOs built here.
        /// </summary>
        private static MatchStartedEventDto ToDto(MatchStartedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            MatchStartedEventDto dto = new MatchStartedEventDto
            {
                ActionId = null,
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Carries only the fixture, sequence and event time; no ActionId is assigned.
        /// </summary>
        private static PregameStartedEventDto ToDto(PregameStartedEvent model)
        {
            if (model == null)
            {
                return null;
            }
            PregameStartedEventDto dto = new PregameStartedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// The constructor takes only the fixture and time, so the DTO's ActionId is never read. A
        /// round trip through ToDto and back keeps FixtureId, SequenceNo and UtcEventTime.
        /// </summary>
        private static MatchCancelledEvent ToModel(MatchCancelledEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MatchCancelledEvent model = new MatchCancelledEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Neither ActionId nor FlaggedActionsCount from the DTO is read, so those values do not
        /// reach the domain event.
        /// </summary>
        private static MatchCompletedEvent ToModel(MatchCompletedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MatchCompletedEvent model = new MatchCompletedEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Builds the model from the fixture and time, then adds the sequence and metadata.
        /// </summary>
        private static MatchDelayCanceledEvent ToModel(MatchDelayCanceledEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MatchDelayCanceledEvent model = new MatchDelayCanceledEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Delay passes straight to the constructor, and DelayReason is converted back through a
        /// ToModel overload, mirroring the ToDto above.
        /// </summary>
        private static MatchDelayedEvent ToModel(MatchDelayedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MatchDelayedEvent model = new MatchDelayedEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime,
                delay: dto.Delay,
                delayReason: ToModel(dto.DelayReason)
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
        /// <summary>
        /// Same pattern as the cancelled and completed conversions: any ActionId on the DTO is not
        /// read.
        /// </summary>
        private static MatchFinishedEvent ToModel(MatchFinishedEventDto dto)
        {
            if (dto == null)
            {
                return null;
            }
            MatchFinishedEvent model = new MatchFinishedEvent(
                fixtureId: dto.FixtureId,
                utcEventTime: dto.UtcEventTime
            )
            {
                SequenceNo = dto.SequenceNo,
            };
            SetEventMetadata(dto, model);
            return model;
        }
    }
}
