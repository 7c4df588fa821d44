/*
 * Request that saves one fixture file described by a FileDto, and unlike a fixture data save it
 * carries no lock key.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Request
{
    [DataContract]
    public class SaveFixtureFileRequest : RequestBase
    {
        [DataMember]
        public FileDto File { get; set; }
    }
}
