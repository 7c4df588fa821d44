/*
 * Fixture-scoped request whose serialized LambdaName is always the constant "ForceUnlock", set
 * once by the initializer.
 */
using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class ForceUnlockRequest : FixtureRequestBase
    {
        [DataMember]
        public string LambdaName { get; } = "ForceUnlock";
    }
}
