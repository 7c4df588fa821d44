/*
 * Abstract serializable base for commands. It carries the fixture, the command's own id, a
 * correlation id, the issuing user and an optional source, each under a fixed lower-camel-case
 * member name. Subclasses pass these values through one of the protected constructors.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.Commands
{
    [DataContract]
    public abstract class Command
    {
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "userId")]
        public string UserId { get; set; }

        [DataMember(Name = "source")]
        public string Source { get; set; }

        protected Command()
        {
        }

        /// <summary>
        /// Chains to the full constructor with a null Source, so commands built this way have no
        /// source value.
        /// </summary>
        protected Command(string fixtureId, Guid id, Guid correlationId, string userId) : this(fixtureId, id, correlationId, userId, null)
        {
        }

        protected Command(string fixtureId, Guid id, Guid correlationId, string userId, string source)
        {
            FixtureId = fixtureId;
            Id = id;
            CorrelationId = correlationId;
            UserId = userId;
            Source = source;
        }
    }
}
