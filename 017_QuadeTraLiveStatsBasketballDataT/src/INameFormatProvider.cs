/*
 * Exposes a single event, carrying NameFormatUpdatedEventArgs, that is raised when the name format
 * is updated.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.MetadataUpdatedHandling;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface INameFormatProvider
    {
        event EventHandler<NameFormatUpdatedEventArgs> NameFormatUpdated;
    }
}
