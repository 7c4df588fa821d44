/*
 * Base of every request and event here, so each one carries an application key and a fixture id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class RequestBase
    {
        [DataMember]
        public string ApplicationKey { get; set; }

        [DataMember]
        public string FixtureId { get; set; }
    }
}
