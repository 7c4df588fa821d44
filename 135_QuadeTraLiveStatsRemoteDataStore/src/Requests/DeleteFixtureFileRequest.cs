/*
 * Names one file by FileId within a fixture; it derives from FixtureRequest, so it sends no
 * LockKey.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class DeleteFixtureFileRequest : FixtureRequest
    {
        [DataMember] public string FileId { get; set; }
    }
}
