/*
 * Shared data contract fields for hub result objects: a fixture id, a success flag and an optional
 * error message, serialized under camel-case names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    using System;

    [DataContract]
    [Obsolete("Should not be used. Hub methods should throw exception on failure.")]
    public abstract class ResultViewModelBase
    {
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(Name = "wasSuccessful")]
        public bool WasSuccessful { get; set; }

        [DataMember(Name = "exceptionMessage", IsRequired = false)]
        public string ExceptionMessage { get; set; }
    }
}
