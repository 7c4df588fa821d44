/*
 * Exception type carrying only a message, which is passed unchanged to the base Exception
 * constructor.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class DataMismatchException : Exception
    {
        public DataMismatchException(string message) : base(message) { }
    }
}
