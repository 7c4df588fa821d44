/*
 * Locked-fixture request carrying a Metadata string; its shape matches CreateFixtureRequest, but
 * it is a separate type.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class UpdateFixtureRequest : LockedFixtureRequest
    {
        [DataMember]
        public string Metadata { get; set; }
    }
}
