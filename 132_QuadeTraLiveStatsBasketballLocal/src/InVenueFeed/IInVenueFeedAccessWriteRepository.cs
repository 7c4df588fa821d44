/*
 * Declares bulk storing of access records and clearing them all.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed
{
    public interface IInVenueFeedAccessWriteRepository
    {
        void Store(InVenueFeedAccess[] accesses);

        void Clear();
    }
}
