
/*
 * Contract for turning a user's error description into a complete Report.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    public interface IApplicationErrorDataProvider
    {
        Report GetErrorReport(string description);
    }
}
