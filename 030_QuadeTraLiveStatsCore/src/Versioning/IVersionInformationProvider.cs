/*
 * Supplies version details for a given assembly.
 */
using System.Reflection;

namespace QuadeTra.LiveStats.Core.Versioning
{
    public interface IVersionInformationProvider
    {
        VersionInformation GetAssemblyVersionInformation(Assembly assembly);
    }
}
