/*
 * Response listing fixture files as FileDto entries, the same type that is sent when saving a
 * single file.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response
{
    [DataContract]
    public class GetFixtureFilesResponse
    {
        [DataMember]
        public List<FileDto> Files { get; set; }
    }
}
