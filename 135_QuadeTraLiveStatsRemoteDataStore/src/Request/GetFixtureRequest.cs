/*
 * Lock-keyed fixture read that adds no fields of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class GetFixtureRequest : RequestWithLockKeyBase
    {
    }
}
