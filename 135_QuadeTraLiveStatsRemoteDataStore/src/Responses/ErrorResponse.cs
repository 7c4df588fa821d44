/*
 * Error contract pairing a Message with an ErrorCode and extended by SequenceErrorResponse; the
 * ErrorCode enum members carry the explicit numbers 1, 101 and 102.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses
{
    [DataContract]
    public class ErrorResponse
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public ErrorCode ErrorCode { get; set; }
    }

    [DataContract]
    public enum ErrorCode
    {
        [EnumMember] BaseError = 1,

        [EnumMember] SequencingError = 101,

        [EnumMember] ArchivingError = 102
    };
}
