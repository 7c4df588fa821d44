namespace QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed
{
    /// <summary>
    /// Reads and writes the in-venue feed accesses.
    /// </summary>
    public interface IInVenueFeedAccessRepository : IInVenueFeedAccessReadRepository, IInVenueFeedAccessWriteRepository
    {
    }
}
