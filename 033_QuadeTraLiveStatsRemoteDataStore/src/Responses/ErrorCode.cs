using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses
{
    /// <summary>
    /// Contains the common set of error codes returned with failed requests.
    /// </summary>
    [DataContract]
    public enum ErrorCode
    {
        /// <summary>
        /// Represents an uncategorized error.
        /// </summary>
        [DataMember]
        BaseError = 1,

        /// <summary>
        /// Represents a sequencing violation error.
        /// </summary>
        [DataMember]
        SequencingError = 101,

        /// <summary>
        /// Represents an archiving violation error.
        /// </summary>
        [DataMember]
        ArchivingError = 102
    }
}
