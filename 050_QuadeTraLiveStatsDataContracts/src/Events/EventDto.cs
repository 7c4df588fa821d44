/*
 * Event base with a string aggregate id that also reads older payloads carrying commandId,
 * correlationId and userId at the top level. The setters redirect each of these values into
 * Metadata, creating it on first use, while the getters return empty values.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.Events
{
    [DataContract]
    public abstract class EventDto : Event<string>
    {
        [Obsolete("Shall not be used! This property exists for backward-compatibility purposes and used solely for deserialization. Use Event.Metadata.CommandId property instead.")]
        [DataMember(Name = "commandId", EmitDefaultValue = false)]
        public Guid CommandId
        {
            // Returning Guid.Empty combined with EmitDefaultValue false means this member is never
            // written out; it only takes values in.
            get => Guid.Empty;
            set
            {
                // Whichever legacy member arrives first creates the Metadata instance; later ones
                // reuse it.
                if (Metadata == null)
                    Metadata = new EventMetadata();

                Metadata.CommandId = value;
            }
        }

        [Obsolete("Shall not be used! This property exists for backward-compatibility purposes and used solely for deserialization. Use Event.Metadata.CorrelationId property instead.")]
        [DataMember(Name = "correlationId", EmitDefaultValue = false)]
        public Guid CorrelationId
        {
            get => Guid.Empty;
            set
            {
                if (Metadata == null)
                    Metadata = new EventMetadata();

                Metadata.CorrelationId = value;
            }
        }

        [Obsolete("Shall not be used! This property exists for backward-compatibility purposes and used solely for deserialization. Use Event.Metadata.UserId property instead.")]
        [DataMember(Name = "userId", EmitDefaultValue = false)]
        public string UserId
        {
            get => null;
            set
            {
                if (Metadata == null)
                    Metadata = new EventMetadata();

                Metadata.UserId = value;
            }
        }

        protected EventDto() { }

        protected EventDto(string fixtureId, DateTime utcEventTime)
        {
            FixtureId = fixtureId;
            // AggregateId gets the same fixture id; for example, fixture "F1" gives both FixtureId
            // and AggregateId the value "F1".
            AggregateId = fixtureId;
            UtcEventTime = utcEventTime;
        }
    }
}
