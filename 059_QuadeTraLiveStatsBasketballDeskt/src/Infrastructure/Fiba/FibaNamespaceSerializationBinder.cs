/*
 * Resolves type names read by Json.Net, mapping names under the legacy
 * "QuadeTra.LiveStats.Basketball.Fiba." namespace onto the same names without "Fiba.", in
 * assemblies passed to the constructor. The optimistic strategy binds the written name first and
 * rewrites only when that throws. The pessimistic strategy rewrites legacy names up front. Either
 * way, the resolved type goes through ProgramTypesSerializationBinder.ProgramType together with
 * the written type name.
 */
using QuadeTra.Logging;
using System;
using System.Linq;
using System.Reflection;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba
{
    /// <summary>
    /// Specialised Json.Net binder that allows for serializing / deserializing old Fiba serialized content with the
    /// new name space (i.e. QuadeTra.LiveStats.Basketball) introduced in the FL Basketball refactor.
    /// It binds only the program's own types (QuadeTra namespaces), arrays of them and the System
    /// collections and values they are written with; content naming any other type is refused.
    /// </summary>
    public sealed class FibaNamespaceSerializationBinder : DefaultSerializationBinder
    {
        private const string FibaTypePrefix = "QuadeTra.LiveStats.Basketball.Fiba.";
        /// <summary>
        /// This prefix is 30 characters long, so index 30 is where "Fiba." begins in a legacy name.
        /// </summary>
        private const string BasketballTypePrefix = "QuadeTra.LiveStats.Basketball.";

        private readonly string[] _targetAssemblyNames;
        private readonly ResolutionStrategy _resolutionStrategy;

        private static readonly ILogger _logger = LoggerManager.GetLogger<FibaNamespaceSerializationBinder>();

        public enum ResolutionStrategy
        {
            Optimistic,
            Pessimistic
        }

        public FibaNamespaceSerializationBinder(params Assembly[] targetAssemblies)
            : this(ResolutionStrategy.Optimistic, targetAssemblies)
        {
        }

        public FibaNamespaceSerializationBinder(
            ResolutionStrategy resolutionStrategy,
            params Assembly[] targetAssemblies)
        {
            _resolutionStrategy = resolutionStrategy;
            // Only the simple assembly names are kept, and they are later matched by exact string
            // equality against rewritten assembly names.
            _targetAssemblyNames = targetAssemblies.Select(a => a.GetName().Name).ToArray();
        }

        private bool IsConfiguredTargetAssembly(string assemblyName)
        {
            return _targetAssemblyNames.Contains(assemblyName);
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type OptimisticBind()
            {
                try
                {
                    return base.BindToType(assemblyName, typeName);
                }
                catch (Exception exception)
                {
                    // A name outside the legacy namespace has no fallback, so the original binding
                    // exception propagates unchanged.
                    if (!typeName.StartsWith(FibaTypePrefix))
                        throw;

                    // Remove(30, 5) turns "QuadeTra.LiveStats.Basketball.Fiba.GameFile" into
                    // "QuadeTra.LiveStats.Basketball.GameFile". The assembly name is cut at the
                    // same position, which presumes it carries the same prefix.
                    var newAssemblyName = assemblyName.Remove(BasketballTypePrefix.Length, "Fiba.".Length);

                    // Rewriting is only attempted toward assemblies given to the constructor;
                    // otherwise the first failure is rethrown.
                    if (!IsConfiguredTargetAssembly(newAssemblyName))
                    {
                        _logger.Debug(exception,
                            "Couldn't bind type: {0}, {1}. Type appears to be in legacy namespace, but expected target assembly is not configured.");
                        throw;
                    }

                    var typeNameWithoutFibaPrefix = typeName.Remove(BasketballTypePrefix.Length, "Fiba.".Length);
                    _logger.Debug(exception, "Couldn't bind type: {0}, {1}. Trying: {2}, {3}", typeName, assemblyName,
                        typeNameWithoutFibaPrefix, newAssemblyName);

                    // Any exception from this second attempt is not caught here and reaches the
                    // caller.
                    return base.BindToType(newAssemblyName, typeNameWithoutFibaPrefix);
                }
            }

            Type PessimisticBind()
            {
                // When the target assembly is configured, the legacy assembly is never consulted
                // for a legacy name.
                if (typeName.StartsWith(FibaTypePrefix))
                {
                    var newAssemblyName = assemblyName.Remove(BasketballTypePrefix.Length, "Fiba.".Length);
                    if (IsConfiguredTargetAssembly(newAssemblyName))
                    {
                        var typeNameWithoutFibaPrefix = typeName.Remove(BasketballTypePrefix.Length, "Fiba.".Length);
                        return base.BindToType(newAssemblyName, typeNameWithoutFibaPrefix);
                    }

                    // After logging, the legacy name falls through and is bound exactly as
                    // written.
                    _logger.Debug("Couldn't bind type: {0}, {1}. Type appears to be in legacy namespace, but expected target assembly is not configured.");
                }

                return base.BindToType(assemblyName, typeName);
            }

            // The strategy is fixed at construction; the parameterless-strategy constructor
            // selects Optimistic.
            if (_resolutionStrategy == ResolutionStrategy.Pessimistic)
                return ProgramTypesSerializationBinder.ProgramType(PessimisticBind(), typeName);

            return ProgramTypesSerializationBinder.ProgramType(OptimisticBind(), typeName);
        }
    }
}
