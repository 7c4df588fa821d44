/*
 * Serializable unlock request deriving from RequestWithLockKeyBase; its LambdaName data member is
 * fixed to "Unlock".
 */
using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class UnlockRequest : RequestWithLockKeyBase
    {
        [DataMember]
        public string LambdaName { get; } = "Unlock";

    }

}
