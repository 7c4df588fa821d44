/*
 * Translates basketball substitution-group and timeout events between domain models and
 * data-contract DTOs in both directions. Each ToDto fills the DTO in an object initializer and
 * converts nested values such as team id, game time, position, timeout type and player
 * substitutions through matching ToDto overloads, then calls SetEventDtoMetadata. Each ToModel
 * passes DTO fields to the domain event constructor, assigns SequenceNo in an initializer, then
 * calls SetEventMetadata. The event overloads return null for null input, so a missing event
 * passes through without an exception.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts;
using DataContractsEvents = QuadeTra.LiveStats.DataContracts.Events;
using DomainEvents = QuadeTra.LiveStats.Domain.Events;
using DataContractsEventsAltavel = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using DataContractsEventsAltavelSubstitutions = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Substitutions;
using DataContractsEventsAltavelTimeouts = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts;
using DomainEventsAltavel = QuadeTra.LiveStats.Basketball.Altavel.Domain;
using DataContractsAltavel = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using DomainEventsAltavelSubstitutions = QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions;
using DomainEventsAltavelTimeouts = QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Translators
{
    public partial class EventDtoTranslator
    {

        #region Event Translations

        /// <summary>
        /// Copies an edit of an existing substitution group. Modified and added substitutions are
        /// each converted element by element, and the deleted ids are copied into a fresh array. A
        /// null collection stays null rather than becoming an empty array; for example, a null
        /// AddedSubstitutions gives a null DTO property, while an empty list gives a zero-length
        /// array.
        /// </summary>
        private static SubstitutionGroupEditedEventDto ToDto(SubstitutionGroupEditedEvent model)
        {
            if (model == null) return null;
            var dto = new SubstitutionGroupEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                SubstitutionGroupId = model.SubstitutionGroupId,
                TeamId = ToDto(model.TeamId),
                GameTime = ToDto(model.GameTime),
                ModifiedSubstitutions = model.ModifiedSubstitutions?.Select(ToDto).ToArray(),
                AddedSubstitutions = model.AddedSubstitutions?.Select(ToDto).ToArray(),
                DeletedSubstitutionIds = model.DeletedSubstitutionIds?.ToArray()
            };
            // Runs after the initializer, so the DTO handed over already holds every
            // event-specific field.
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Like the registered case, but adds Position and NextSubstitutionGroupId, which together
        /// describe where the new group goes among existing groups. PlayerSubstitutions is
        /// materialized with ToArray, so the DTO holds a snapshot, not a deferred query over the
        /// model.
        /// </summary>
        private static SubstitutionGroupInsertedEventDto ToDto(SubstitutionGroupInsertedEvent model)
        {
            if (model == null) return null;
            var dto = new SubstitutionGroupInsertedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Position = ToDto(model.Position),
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                SubstitutionGroupId = model.SubstitutionGroupId,
                NextSubstitutionGroupId = model.NextSubstitutionGroupId,
                PlayerSubstitutions = model.PlayerSubstitutions?.Select(x => ToDto(x)).ToArray()
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Maps a newly recorded substitution group with its player substitutions. It has no
        /// Position or next-group id, unlike the inserted variant.
        /// </summary>
        private static SubstitutionGroupRegisteredEventDto ToDto(SubstitutionGroupRegisteredEvent model)
        {
            if (model == null) return null;
            var dto = new SubstitutionGroupRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameTime = ToDto(model.GameTime),
                TeamId = ToDto(model.TeamId),
                SubstitutionGroupId = model.SubstitutionGroupId,
                PlayerSubstitutions = model.PlayerSubstitutions?.Select(x => ToDto(x)).ToArray()
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }
        /// <summary>
        /// Requires a non-null dto, because it reads the dto's members directly with no null guard.
        /// The substitution type goes through its own ToModel overload, while the id and player id
        /// are passed unchanged.
        /// </summary>
        private static PlayerSubstitution ToModel(PlayerSubstitutionDto dto)
        {
            return new PlayerSubstitution(
                dto.SubstitutionId,
                ToModel(dto.Type),
                dto.PlayerId);
        }

        /// <summary>
        /// The modified and added substitution sequences are passed to the constructor without
        /// ToArray. Because LINQ Select is deferred, ToModel runs for each element whenever that
        /// sequence is enumerated, not once here. DeletedSubstitutionIds is passed as the same
        /// collection instance the DTO holds.
        /// </summary>
        private static SubstitutionGroupEditedEvent ToModel(SubstitutionGroupEditedEventDto dto)
        {
            if (dto == null) return null;
            // The constructors take no sequence number, so SequenceNo is set by the object
            // initializer, which runs after the constructor. Without it the model would keep its
            // default sequence number.
            var model = new SubstitutionGroupEditedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                dto.SubstitutionGroupId,
                ToModel(dto.TeamId),
                ToModel(dto.GameTime),
                dto.ModifiedSubstitutions?.Select(i => ToModel(i)),
                dto.AddedSubstitutions?.Select(i => ToModel(i)),
                dto.DeletedSubstitutionIds
            )
            { SequenceNo = dto.SequenceNo };
            // Called last, with the fully constructed model, mirroring SetEventDtoMetadata on the
            // DTO path.
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// Constructor arguments are ordered with Position, game time and team before the group id,
        /// and NextSubstitutionGroupId last. This order differs from the DTO's property order, so a
        /// change to the constructor must keep the two in line.
        /// </summary>
        private static SubstitutionGroupInsertedEvent ToModel(SubstitutionGroupInsertedEventDto dto)
        {
            if (dto == null) return null;
            var model = new SubstitutionGroupInsertedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                ToModel(dto.Position),
                ToModel(dto.GameTime),
                ToModel(dto.TeamId),
                dto.SubstitutionGroupId,
                dto.PlayerSubstitutions?.Select(x => ToModel(x)).ToArray(),
                dto.NextSubstitutionGroupId
            )
            { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// Reverse of the registered ToDto. Player substitutions are converted eagerly into an
        /// array, and a null list stays null.
        /// </summary>
        private static SubstitutionGroupRegisteredEvent ToModel(SubstitutionGroupRegisteredEventDto dto)
        {
            if (dto == null) return null;
            var model = new SubstitutionGroupRegisteredEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                ToModel(dto.GameTime),
                ToModel(dto.TeamId),
                dto.SubstitutionGroupId,
                dto.PlayerSubstitutions?.Select(x => ToModel(x)).ToArray()
            )
            { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// The two team timeout counts are plain values and are copied without any conversion.
        /// </summary>
        private static AvailableTimeoutsCountChangedEventDto ToDto(AvailableTimeoutsCountChangedEvent model)
        {
            if (model == null) return null;
            var dto = new AvailableTimeoutsCountChangedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                Team1TimeoutsCount = model.Team1TimeoutsCount,
                Team2TimeoutsCount = model.Team2TimeoutsCount,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Edits are matched to the original timeout by GameActionId. The blood-rule and
        /// call-review flags are copied as they are.
        /// </summary>
        private static TimeoutEditedEventDto ToDto(TimeoutEditedEvent model)
        {
            if (model == null) return null;
            var dto = new TimeoutEditedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                TimeoutType = ToDto(model.TimeoutType),
                TeamId = ToDto(model.TeamId),
                IsBloodRule = model.IsBloodRule,
                IsCallReview = model.IsCallReview,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Same fields as the edited timeout plus Position, which places the inserted timeout
        /// relative to existing actions.
        /// </summary>
        private static TimeoutInsertedEventDto ToDto(TimeoutInsertedEvent model)
        {
            if (model == null) return null;
            var dto = new TimeoutInsertedEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                Position = ToDto(model.Position),
                GameTime = ToDto(model.GameTime),
                TimeoutType = ToDto(model.TimeoutType),
                TeamId = ToDto(model.TeamId),
                IsBloodRule = model.IsBloodRule,
                IsCallReview = model.IsCallReview,
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Maps only id, game time, timeout type and team beyond the common event fields.
        /// </summary>
        private static TimeoutRegisteredEventDto ToDto(TimeoutRegisteredEvent model)
        {
            if (model == null) return null;
            var dto = new TimeoutRegisteredEventDto
            {
                FixtureId = model.FixtureId,
                SequenceNo = model.SequenceNo,
                UtcEventTime = model.UtcEventTime,
                GameActionId = model.GameActionId,
                GameTime = ToDto(model.GameTime),
                TimeoutType = ToDto(model.TimeoutType),
                TeamId = ToDto(model.TeamId),
            };
            SetEventDtoMetadata(model, dto);
            return dto;
        }

        /// <summary>
        /// Rebuilds the count-changed event from the two team counts. As in every ToModel here,
        /// SequenceNo is applied after construction.
        /// </summary>
        private static AvailableTimeoutsCountChangedEvent ToModel(AvailableTimeoutsCountChangedEventDto dto)
        {
            if (dto == null) return null;
            var model = new AvailableTimeoutsCountChangedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                dto.Team1TimeoutsCount,
                dto.Team2TimeoutsCount
            )
            { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }

        /// <summary>
        /// Constructor arguments follow the order id, game time, timeout type, team, blood rule,
        /// call review. Swapping the two boolean flags would still compile, so their positions must
        /// match the constructor.
        /// </summary>
        private static TimeoutEditedEvent ToModel(TimeoutEditedEventDto dto)
        {
            if (dto == null) return null;
            var model = new TimeoutEditedEvent(
                dto.FixtureId,
                dto.UtcEventTime,
                dto.GameActionId,
                ToModel(dto.GameTime),
                ToModel(dto.TimeoutType),
                ToModel(dto.TeamId),
                dto.IsBloodRule,
                dto.IsCallReview
            )
            { SequenceNo = dto.SequenceNo };
            SetEventMetadata(dto, model);
            return model;
        }
        #endregion
    }
}
