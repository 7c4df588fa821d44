/*
 * Root request contract; every class in the Requests namespace inherits its ApplicationKey.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests
{
    [DataContract]
    public class DataStoreRequest
    {
        [DataMember] public string ApplicationKey { get; set; }  
    }
}
