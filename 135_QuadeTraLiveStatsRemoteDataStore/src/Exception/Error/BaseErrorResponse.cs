/*
 * Serializable error body with a message and an error code that stays BaseError unless a caller
 * sets another.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception.Error
{
    [DataContract]
    public class BaseErrorResponse
    {
        [DataMember]
        public string Message;

        [DataMember]
        public ErrorCodesEnum ErrorCode = ErrorCodesEnum.BaseError;
    }
}
