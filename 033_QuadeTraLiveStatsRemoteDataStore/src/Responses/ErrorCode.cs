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
        [EnumMember]
        BaseError = 1,

        /// <summary>
        /// Represents a sequencing violation error.
        /// </summary>
        [EnumMember]
        SequencingError = 101,

        /// <summary>
        /// Represents an archiving violation error.
        /// </summary>
        [EnumMember]
        ArchivingError = 102
    }
}
