/*
 * Adds no members of its own to the base result type.
 */
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed
{
    public class TvFeedCommandResultViewModel : ResultViewModelBase
    {
    }
}
