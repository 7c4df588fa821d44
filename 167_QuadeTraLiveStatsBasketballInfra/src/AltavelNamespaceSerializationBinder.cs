using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Serialization;
using QuadeTra.Logging;
using QuadeTra.LiveStats.RemoteStorage.Utils;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL
{
    /// <summary>
    /// Redirects any attempt to try to bind to a type in the <code>QuadeTra.LiveStats.Basketball.Altavel</code>
    /// namespace to the same type but in the Basketball.* assembly and namespace.
    /// The assembly was renamed (and some things moved around) but the legacy namespace is still present
    /// in data created since Type Name Handling has been switched on.
    /// This binder will allow that data to be opened. All new data will have the correct type declarations.
    /// It binds only the program's own types (QuadeTra namespaces), arrays of them and the System
    /// collections and values they are written with; content naming any other type is refused.
    /// </summary>
    public class AltavelNamespaceSerializationBinder : DefaultSerializationBinder
    {
        private const string AltavelTypePrefix = "QuadeTra.LiveStats.Basketball.Altavel.";
        private const string BasketballTypePrefix = "QuadeTra.LiveStats.Basketball.";

        public enum ResolutionStrategy
        {
            /// <summary>
            /// Always tries target then legacy Namespace.
            /// </summary>
            Optimistic, 

            /// <summary>
            /// Checks target assembly is valid then checks for legacy namespace.
            /// </summary>
            Pessimistic
        };

        private static readonly ILogger Logger = LoggerManager.GetLogger<AltavelNamespaceSerializationBinder>();

        private readonly string[] targetAssemblyNames;
        private readonly ResolutionStrategy resolutionStrategy;

        public AltavelNamespaceSerializationBinder(params Assembly[] targetAssemblies)
            : this(ResolutionStrategy.Optimistic, targetAssemblies)
        {}

        public AltavelNamespaceSerializationBinder(ResolutionStrategy resolutionStrategy, params Assembly[] targetAssemblies)
        {
            this.resolutionStrategy = resolutionStrategy;
            this.targetAssemblyNames = targetAssemblies.Select(a => a.GetName().Name).ToArray();
        }

        private bool IsConfiguredTargetAssembly(string assemblyName)
        {
            return targetAssemblyNames.Contains(assemblyName);
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            

            Type OptimisticBind()
            {
                try
                {       // try it straight as is.
                    return base.BindToType(assemblyName, typeName);
                }
                catch (Exception ex)
                {	    // try it by munging the .* namespace back to the expected; but 
                        // first make sure that the expected assembly is in the list of assemblies
                        // handed to this binder
                    if (!typeName.StartsWith(AltavelTypePrefix))
                    {
                        throw;
                    }

                    var expectedAssemblyName = assemblyName.Remove(BasketballTypePrefix.Length, AltavelTypePrefix.Length - BasketballTypePrefix.Length);
                    if (!IsConfiguredTargetAssembly(expectedAssemblyName))
                    {
                        Logger.Debug(ex, "Couldn't bind type: {0}, {1}. Type appears to be in legacy namespace, but expected target assembly is not configured.", typeName, assemblyName);
                        throw;
                    }

                    var expectedTypeName = typeName.Remove(BasketballTypePrefix.Length, AltavelTypePrefix.Length - BasketballTypePrefix.Length);

                    Logger.Debug(ex, "Couldn't bind type: {0}, {1}. Trying: {2}, {3}", typeName, assemblyName, expectedTypeName, expectedAssemblyName);
                    return base.BindToType(expectedAssemblyName, expectedTypeName);
                }
            }
            
            Type PessimisticBind()
            {	    // try it by munging the .* namespace back to the expected; but 
                    // first make sure that the expected assembly is in the list of assemblies
                    // handed to this binder
                if (typeName.StartsWith(AltavelTypePrefix))
                {
                    var expectedAssemblyName = assemblyName.Remove(BasketballTypePrefix.Length, AltavelTypePrefix.Length - BasketballTypePrefix.Length);
                    if (IsConfiguredTargetAssembly(expectedAssemblyName))
                    {
                        var expectedTypeName = typeName.Remove(BasketballTypePrefix.Length, AltavelTypePrefix.Length - BasketballTypePrefix.Length);
                        return base.BindToType(expectedAssemblyName, expectedTypeName);
                    }

                    Logger.Debug("Couldn't bind type: {0}, {1}. Type appears to be in legacy namespace, but expected target assembly is not configured.", typeName, assemblyName);
                }
                return base.BindToType(assemblyName, typeName);
            }


            if (resolutionStrategy == ResolutionStrategy.Pessimistic)
            {
                return ProgramTypesSerializationBinder.ProgramType(PessimisticBind(), typeName);
            }

            // could do some spicy C# switches but with only 2 options don't want to overdo it.
            return ProgramTypesSerializationBinder.ProgramType(OptimisticBind(), typeName);
        }
    }
}
