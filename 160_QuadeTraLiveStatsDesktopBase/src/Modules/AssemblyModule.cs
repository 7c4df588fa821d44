/*
 * Adds an array of assemblies to the environment-based registration module for derived modules to
 * read; the protected constructor means only subclasses create it.
 */
using System.Reflection;

using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    public class AssemblyModule : EnvironmentRegistrationModule
    {
        readonly protected Assembly[] Assemblies;

        protected AssemblyModule(ILiveStatsEnvironment environment, Assembly[] assemblies) : base(environment)
        {
            Assemblies = assemblies;
        }
    }
}
