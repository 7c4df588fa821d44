/*
 * Request that deletes one fixture file by its id, and it carries no lock key.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class DeleteFixtureFileRequest : RequestBase
    {
        [DataMember]
        public string FileId { get; set; }
    }
}
