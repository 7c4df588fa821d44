/*
 * Mutable holder for the id of a remote game's lock owner.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage
{
    public class RemoteGameMetadata
    {
        public Guid LockedBy { get; set; } = Guid.Empty;
    }
}
