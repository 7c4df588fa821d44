/*
 * Carries one FileDto for a fixture; it derives from FixtureRequest, not LockedFixtureRequest, so
 * no LockKey is sent.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class SaveFixtureFileRequest : FixtureRequest
    {
        [DataMember] public FileDto File { get; set; }
    }
}
