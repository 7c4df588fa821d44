/*
 * Contract for reading version details out of a given assembly.
 */
namespace QuadeTra.LiveStats.Core.Versioning
{
    using System.Reflection;

    public interface IVersionInformationProvider
    {
        VersionInformation GetAssemblyVersionInformation(Assembly assembly);
    }
}
