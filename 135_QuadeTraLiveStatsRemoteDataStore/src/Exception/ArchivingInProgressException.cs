/*
 * Message-only exception whose type alone marks the archiving-in-progress case, with no extra
 * state.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception
{
    public class ArchivingInProgressException : System.Exception
    {
        public ArchivingInProgressException(string message) : base(message)
        {
        }
    }
}
