/*
 * Describes the running application: its identifier, name, version details and data folder.
 */
using QuadeTra.LiveStats.Core.Versioning;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure
{
    public interface IApplicationInformation
    {
        string Id { get; }
        string Name { get; }
        VersionInformation VersionInfo { get; }
        string DataFolder { get; }
    }
}
