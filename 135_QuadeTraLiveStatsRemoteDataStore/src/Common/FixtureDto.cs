using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common
{
    /// <summary>
    /// Represents the dto object that will be serialized to the rest api
    /// </summary>
    [DataContract]
    public class FixtureDto
    {
        #region Public Members

        /// <summary>
        /// The FixtureId value
        /// </summary>
        [DataMember]
        public string FixtureId { get; set; }

        /// <summary>
        /// If the fixture is locked, then this property represents the UTC Time when the lock was put in place. Otherwise null.
        /// </summary>
        [DataMember]
        public DateTime? LockedUTcTime { get; set; }

        /// <summary>
        /// Set once a FinalizeGameRequest has been accepted for this fixture.
        /// </summary>
        [DataMember]
        public bool IsGameFinalized { get; set; }

        /// <summary>
        /// Count of events stored for the fixture, the same kind of number a FinalizeGameRequest
        /// sends.
        /// </summary>
        [DataMember]
        public int EventCount { get; set; }

        /// <summary>
        /// A free form piece of string as to the metadata of this fixture
        /// </summary>
        [DataMember]
        public string Metadata { get; set; }

        /// <summary>
        /// When the fixture was last updated
        /// </summary>
        [DataMember]
        public DateTime LastUpdatedTimeUtc { get; set; }

        /// <summary>
        /// Indicates if the current fixture is locked for updates
        /// </summary>
        [DataMember]
        public bool IsFixtureLocked { get; set; }

        /// <summary>
        /// Indicates if the current fixture is locked by the given key named LockKey
        /// </summary>
        [DataMember]
        public bool IsFixtureLockedByGivenKey { get; set; }        


        #endregion
    }
}
