/*
 * Looks up the access levels granted for a given id and key pair.
 */
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using System;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.AccessControl
{
    public interface IAuthDataProvider
    {
        AccessLevel[] GetAccesses(Guid id, string key);
    }
}
