using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.RemoteStorage.Contracts;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    /// <summary>
    /// Represents generic fixture data that will be remotely stored. For substantial back-compatibility with
    /// the Remote Data Store API, the structure of this class shouldn't be changed.
    /// Can contain information such an application version, data related to statisticians etc. Basically
    /// any fixture data that isn't stored as a full event. If this were to change, existing consumers
    /// would need to be updated.
    /// </summary>
    [DataContract]
    public class FixtureData : FixtureDataBase
    {
        /// <summary>
        /// Member name is part of the stored contract; renaming it breaks reading data already
        /// stored remotely.
        /// </summary>
        [DataMember(Name = "PrintSettings")]
        public PrintSettingsData PrintSettings { get; set; }
    }
}
