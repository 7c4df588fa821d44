/*
 * Declares lookup of a single in-venue feed access record by Guid.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed
{
    public interface IInVenueFeedAccessReadRepository
    {
        InVenueFeedAccess Get(Guid id);
    }
}
