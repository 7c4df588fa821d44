using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Domain.Commands
{
    /// <summary>
    /// Base for commands; the DataMember names fix the serialized field names.
    /// </summary>
    [DataContract]
    public abstract class Command
    {
        [DataMember(Name="fixtureId")]
        public string FixtureId { get; set; }
        [DataMember(Name = "id")]
        public Guid Id { get; set; }
        /// <summary>
        /// Ties the events a command produces back to the flow that started it.
        /// </summary>
        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }
        [DataMember(Name = "userId")]
        public string UserId { get; set; }

        protected Command()
        {
        }

        protected Command(string fixtureId, Guid id, Guid correlationId, string userId)
        {
            FixtureId = fixtureId;
            Id = id;
            CorrelationId = correlationId;
            UserId = userId;
        }
    }
}
