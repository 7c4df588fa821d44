/*
 * Exception type with no message; callers tell it apart only by type.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class GapInSequenceException : Exception
    {
        public GapInSequenceException() { }
    }
}
