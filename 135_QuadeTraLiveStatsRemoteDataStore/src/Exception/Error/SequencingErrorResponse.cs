/*
 * Error body for sequencing failures that adds the append result, with its last valid sequence
 * number and its wrong-start and gap flags.
 */
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Response;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception.Error
{
    [DataContract]
    public class SequencingErrorResponse : BaseErrorResponse
    {
        [DataMember]
        public AppendEventsResponse Response;
    }
}
