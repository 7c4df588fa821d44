/*
 * Converts basketball events between their DTO form and their domain form for fouls, jump balls
 * and match state control. Every method returns null for null input; otherwise it builds the
 * target from the source's fields. Nested values such as team ids, game time, location, foul type
 * and reason go through matching ToModel or ToDto overloads chosen by their type. DTO-to-model
 * methods pass fields positionally to constructors and set SequenceNo in an initializer.
 * Model-to-DTO methods fill properties in an object initializer. Both kinds end by handing source
 * and target to SetEventMetadata or SetEventDtoMetadata through Apply, and the method returns the
 * result of Apply.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Fouls;

using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.MatchStateControl;
using QuadeTra.LiveStats.Core.Translators;
using JetBrains.Annotations;
using QuadeTra.LiveStats.Core.Util.ExtensionMethods;

using DomainEvents = QuadeTra.LiveStats.Domain.Events;
using DtoEvents = QuadeTra.LiveStats.DataContracts.Events;

#pragma warning disable 1591, 1573, 1572

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    /// <summary>
    ///     Used for constructing and deconstructing objects of the <see cref="EventDto" /> tree.
    /// </summary>
    public partial class EventDtoTranslator : TwoWayTranslatorBase<DtoEvents.Event, DtoEvents.EventDto>
    {
        /// <summary>
        /// Null input gives null. Otherwise the DTO fields go to the constructor in its parameter
        /// order. SequenceNo is assigned in the initializer because it is not a constructor
        /// parameter. Apply runs SetEventMetadata on the built event and returns it, so the metadata
        /// copy always happens after SequenceNo is set.
        /// </summary>
        [NotNull]
        static FoulEditedEvent ToModel(
                FoulEditedEventDto dto) =>
                dto == null
                        ? null
                        : new FoulEditedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.GameTime),
                                ToModel(dto.Location),
                                ToModel(dto.TeamId),
                                dto.PlayerId,
                                ToModel(dto.FoulType),
                                dto.AwardedFreeThrowCount)
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// The constructor arguments are positional, and this one takes Position before GameTime,
        /// unlike the edited foul above. Swapping the two would build the wrong event, or fail to
        /// compile only when the types differ. Null input gives null. SequenceNo is set after
        /// construction because the constructor does not take it. Apply then copies the DTO metadata
        /// onto the new event and returns that same event.
        /// </summary>
        [NotNull]
        static FoulInsertedEvent ToModel(
                FoulInsertedEventDto dto) =>
                dto == null
                        ? null
                        : new FoulInsertedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.Position),
                                ToModel(dto.GameTime),
                                ToModel(dto.Location),
                                ToModel(dto.TeamId),
                                dto.PlayerId,
                                ToModel(dto.FoulType),
                                dto.AwardedFreeThrowCount)
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// An edited "foul on" event carries only the three common fields plus PlayerId: no game
        /// time, team, location or foul type is read from the DTO. The null check comes first, so
        /// none of the DTO's properties are read when the DTO is null.
        /// </summary>
        [NotNull]
        static FoulOnEditedEvent ToModel(
                FoulOnEditedEventDto dto) =>
                dto == null
                        ? null
                        : new FoulOnEditedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                dto.PlayerId)
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// FoulId and PlayerId are passed through unchanged, with no nested conversion, and their
        /// order must match the constructor's parameters. For example, a DTO with FoulId 7 and
        /// PlayerId 12 reaches the constructor as (…, 7, 12), so swapping the two arguments would
        /// compile whenever their types match and would tie the player to the wrong foul.
        /// </summary>
        [NotNull]
        static FoulOnRegisteredEvent ToModel(
                FoulOnRegisteredEventDto dto) =>
                dto == null
                        ? null
                        : new FoulOnRegisteredEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                dto.FoulId,
                                dto.PlayerId)
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// The argument order here is GameTime, TeamId, FoulType, Location, Offensive. In the
        /// edited and inserted foul constructors, Location comes before TeamId and FoulType comes
        /// last. Follow each constructor's own order when adding a field. Offensive is passed as a
        /// raw value; the other nested values each go through their own typed ToModel overload.
        /// </summary>
        [NotNull]
        static FoulRegisteredEvent ToModel(
                FoulRegisteredEventDto dto) =>
                dto == null
                        ? null
                        : new FoulRegisteredEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.GameTime),
                                ToModel(dto.TeamId),
                                ToModel(dto.FoulType),
                                ToModel(dto.Location),
                                dto.Offensive)
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// Besides the common fields, only the foul type is carried. It is converted by the
        /// FoulType overload; no player, team or time of play is read.
        /// </summary>
        [NotNull]
        static FoulTypeAssignedEvent ToModel(
                FoulTypeAssignedEventDto dto) =>
                dto == null
                        ? null
                        : new FoulTypeAssignedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.FoulType))
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        #region JumpBalls

        /// <summary>
        /// The player request is not an event, so it gets no FixtureId, no SequenceNo and no
        /// metadata step. It only converts its three team ids. The situation-registered ToDto below
        /// calls it for PlayerRequest, and a null request there stays null in the DTO.
        /// </summary>
        [NotNull]
        static JumpBallSituationResolutionPlayerRequestDto ToDto(
                JumpBallSituationResolutionPlayerRequest model) =>
                model == null
                        ? null
                        : new JumpBallSituationResolutionPlayerRequestDto
                          {
                                  ReboundTeamId = ToDto(model.ReboundTeamId),
                                  TurnoverTeamId = ToDto(model.TurnoverTeamId),
                                  StealTeamId = ToDto(model.StealTeamId)
                          };

        /// <summary>
        /// Maps the model to the DTO field by field. SequenceNo is copied explicitly because the
        /// metadata step does not set it. SetEventDtoMetadata runs last, through Apply, on the
        /// finished DTO, which is then returned. Null model gives null.
        /// </summary>
        [NotNull]
        static JumpBallEditedEventDto ToDto(
                JumpBallEditedEvent model) =>
                model == null
                        ? null
                        : new JumpBallEditedEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime,
                                  GameActionId = model.GameActionId,
                                  Team1PlayerId = model.Team1PlayerId,
                                  Team2PlayerId = model.Team2PlayerId,
                                  WinnerTeamId = ToDto(model.WinnerTeamId)
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// The won and lost ids are copied as they are, while GameTime and WinnerTeamId are
        /// converted by their own overloads. The ToModel for the same event reads back exactly
        /// these fields, so a round trip keeps them.
        /// </summary>
        [NotNull]
        static JumpBallRecoveredEventDto ToDto(
                JumpBallRecoveredEvent model) =>
                model == null
                        ? null
                        : new JumpBallRecoveredEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime,
                                  GameActionId = model.GameActionId,
                                  GameTime = ToDto(model.GameTime),
                                  JumpBallWonId = model.JumpBallWonId,
                                  JumpBallLostId = model.JumpBallLostId,
                                  WinnerTeamId = ToDto(model.WinnerTeamId)
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// A registered jump ball carries only GameTime beyond the common fields. GameTime is
        /// converted through the GameTime ToDto overload before the metadata step runs.
        /// </summary>
        [NotNull]
        static JumpBallRegisteredEventDto ToDto(
                JumpBallRegisteredEvent model) =>
                model == null
                        ? null
                        : new JumpBallRegisteredEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime,
                                  GameActionId = model.GameActionId,
                                  GameTime = ToDto(model.GameTime)
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// Only Reason and GameTime are carried beyond the common fields. The registered situation
        /// also sends the team awarded the ball and a player request, and this edited form has
        /// neither.
        /// </summary>
        [NotNull]
        static JumpBallSituationEditedEventDto ToDto(
                JumpBallSituationEditedEvent model) =>
                model == null
                        ? null
                        : new JumpBallSituationEditedEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime,
                                  GameActionId = model.GameActionId,
                                  GameTime = ToDto(model.GameTime),
                                  Reason = ToDto(model.Reason)
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// This is the richest jump-ball DTO: Reason, BallAwardedTeamId and PlayerRequest are each
        /// converted by their own overload. PlayerRequest goes through the request ToDto above,
        /// which returns null for a null request. A situation registered without a player request
        /// therefore serializes with PlayerRequest null rather than failing.
        /// </summary>
        [NotNull]
        static JumpBallSituationRegisteredEventDto ToDto(
                JumpBallSituationRegisteredEvent model) =>
                model == null
                        ? null
                        : new JumpBallSituationRegisteredEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime,
                                  GameActionId = model.GameActionId,
                                  GameTime = ToDto(model.GameTime),
                                  Reason = ToDto(model.Reason),
                                  BallAwardedTeamId = ToDto(model.BallAwardedTeamId),
                                  PlayerRequest = ToDto(model.PlayerRequest)
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// Unlike the other jump-ball DTOs here, no GameActionId is copied. The matching ToModel
        /// below does not read one either, so the two directions stay consistent. Only the fixture,
        /// time, sequence number and the two chosen player ids are set before the metadata step.
        /// </summary>
        [NotNull]
        static PlayersForJumpBallSelectedEventDto ToDto(
                PlayersForJumpBallSelectedEvent model) =>
                model == null
                        ? null
                        : new PlayersForJumpBallSelectedEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime,
                                  Team1PlayerId = model.Team1PlayerId,
                                  Team2PlayerId = model.Team2PlayerId
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// This is the only ToModel here whose parameter is marked CanBeNull, because a registered
        /// jump-ball situation may come without a player request. The three team ids are passed
        /// positionally in the order rebound, turnover, steal. It has no SequenceNo or metadata
        /// step, since the result is a nested value and not an event.
        /// </summary>
        static JumpBallSituationResolutionPlayerRequest ToModel(
                [CanBeNull] JumpBallSituationResolutionPlayerRequestDto dto) =>
                dto == null
                        ? null
                        : new JumpBallSituationResolutionPlayerRequest(
                                ToModel(dto.ReboundTeamId),
                                ToModel(dto.TurnoverTeamId),
                                ToModel(dto.StealTeamId));

        /// <summary>
        /// This is the inverse of the JumpBallEditedEvent ToDto. Team1PlayerId and Team2PlayerId go
        /// in that order before the converted WinnerTeamId, so a DTO with Team1PlayerId 4 and
        /// Team2PlayerId 9 must not arrive at the constructor swapped.
        /// </summary>
        [NotNull]
        static JumpBallEditedEvent ToModel(
                JumpBallEditedEventDto dto) =>
                dto == null
                        ? null
                        : new JumpBallEditedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                dto.Team1PlayerId,
                                dto.Team2PlayerId,
                                ToModel(dto.WinnerTeamId))
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// GameTime goes before the won and lost ids, in the constructor's order. WinnerTeamId is
        /// converted last.
        /// </summary>
        [NotNull]
        static JumpBallRecoveredEvent ToModel(
                JumpBallRecoveredEventDto dto) =>
                dto == null
                        ? null
                        : new JumpBallRecoveredEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.GameTime),
                                dto.JumpBallWonId,
                                dto.JumpBallLostId,
                                ToModel(dto.WinnerTeamId))
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// Same pattern: construct the event, set SequenceNo, then copy the metadata through Apply.
        /// </summary>
        [NotNull]
        static JumpBallRegisteredEvent ToModel(
                JumpBallRegisteredEventDto dto) =>
                dto == null
                        ? null
                        : new JumpBallRegisteredEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.GameTime))
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// Reason is converted with the same overload family that the ToDto for this event uses.
        /// This lets an edited situation round-trip with its reason unchanged.
        /// </summary>
        [NotNull]
        static JumpBallSituationEditedEvent ToModel(
                JumpBallSituationEditedEventDto dto) =>
                dto == null
                        ? null
                        : new JumpBallSituationEditedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.GameTime),
                                ToModel(dto.Reason))
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// PlayerRequest is converted by the request ToModel above, which accepts null, so a DTO
        /// without a request produces an event whose request is null. The four values after
        /// GameActionId must stay in the order GameTime, Reason, BallAwardedTeamId, PlayerRequest.
        /// </summary>
        [NotNull]
        static JumpBallSituationRegisteredEvent ToModel(
                JumpBallSituationRegisteredEventDto dto) =>
                dto == null
                        ? null
                        : new JumpBallSituationRegisteredEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.GameActionId,
                                ToModel(dto.GameTime),
                                ToModel(dto.Reason),
                                ToModel(dto.BallAwardedTeamId),
                                ToModel(dto.PlayerRequest))
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        /// <summary>
        /// This constructor takes no GameActionId, only the fixture, the time and the two player
        /// ids. That matches its ToDto, which does not send one.
        /// </summary>
        [NotNull]
        static PlayersForJumpBallSelectedEvent ToModel(
                PlayersForJumpBallSelectedEventDto dto) =>
                dto == null
                        ? null
                        : new PlayersForJumpBallSelectedEvent(
                                dto.FixtureId,
                                dto.UtcEventTime,
                                dto.Team1PlayerId,
                                dto.Team2PlayerId)
                          { SequenceNo = dto.SequenceNo }
                          .Apply(w => SetEventMetadata(dto, w));

        #endregion

        #region MatchStateControl

        /// <summary>
        /// A cancelled match carries no payload beyond the fixture, the event time and the sequence
        /// number. Everything else the DTO holds comes from SetEventDtoMetadata.
        /// </summary>
        [NotNull]
        static MatchCancelledEventDto ToDto(
                MatchCancelledEvent model) =>
                model == null
                        ? null
                        : new MatchCancelledEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// This mirrors the cancelled-match ToDto above with a different DTO type. For example, a
        /// completed event with SequenceNo 42 yields a DTO with SequenceNo 42 set here, before the
        /// metadata step runs.
        /// </summary>
        [NotNull]
        static MatchCompletedEventDto ToDto(
                MatchCompletedEvent model) =>
                model == null
                        ? null
                        : new MatchCompletedEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        /// <summary>
        /// This is the third payload-free match-state DTO. Only FixtureId, SequenceNo and
        /// UtcEventTime are copied explicitly, and a null event returns null before any of them is
        /// read.
        /// </summary>
        [NotNull]
        static MatchDelayCanceledEventDto ToDto(
                MatchDelayCanceledEvent model) =>
                model == null
                        ? null
                        : new MatchDelayCanceledEventDto
                          {
                                  FixtureId = model.FixtureId,
                                  SequenceNo = model.SequenceNo,

                                  UtcEventTime = model.UtcEventTime
                          }
                                .Apply(w => SetEventDtoMetadata(model, w));

        #endregion
    }
}
