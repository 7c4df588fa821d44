using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common
{
    /// <summary>
    /// Represents a file in the in the data-store
    /// </summary>
    [DataContract]
    public class FileDto
    {
        /// <summary>
        /// Identifies the file within the store; delete requests use it as their FileId.
        /// </summary>
        [DataMember] public string FileId { get; set; }

        /// <summary>
        /// A free form piece of information that can be typically retrieved without
        /// actually retrieving the file itself
        /// </summary>
        [DataMember] public string Metadata { get; set; }

        /// <summary>
        /// The Url, if the implementation support it, that can be used to download the file. If
        /// this value is present, it supersedes the value of the Payload property and is assumed as
        /// the preferred way to download the file. The file still must remain in the data store afterwards
        /// for the Url to remain valid.
        /// </summary>
        [DataMember] public string Url { get; set; }

        /// <summary>
        /// The actual content of the file if the Url is not present
        /// </summary>
        [DataMember] public string Payload { get; set; }
    }
}
