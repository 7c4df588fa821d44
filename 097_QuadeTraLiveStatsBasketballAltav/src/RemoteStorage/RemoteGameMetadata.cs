/*
 * Carries a single Guid, LockedBy, and has no behaviour of its own.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataTransfer.RemoteStorage
{
    public class RemoteGameMetadata
    {
        public Guid LockedBy { get; set; }
    }
}
