/*
 * Response contract that returns a List of FileDto, each with FileId, Metadata, Url and Payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Common;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
{
    [DataContract]
    public class GetFixtureFilesResponse
    {
        [DataMember] public List<FileDto> Files { get; set; }
    }
}
