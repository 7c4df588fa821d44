using System;
using System.Linq;
using QuadeTra.LiveStats.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;
using System.Reflection;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.Logging;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class DtoSerializer : IDtoSerializer {
        private readonly JsonSerializerSettings serializerSettings;

        public DtoSerializer() {
            serializerSettings = new JsonSerializerSettings() {
                TypeNameHandling = TypeNameHandling.Auto,
                Converters = new List<JsonConverter>() { new StringEnumConverter() },
                SerializationBinder = new AltavelNamespaceSerializationBinder(typeof(GameFile).Assembly, typeof(GameActionEventDto).Assembly)
            };
        }

        public TDto Deserialize<TDto>(string json) where TDto : class {
            return JsonConvert.DeserializeObject<TDto>(json, serializerSettings);
        }

        public string Serialize<TDto>(TDto dto) where TDto : class {
            return JsonConvert.SerializeObject(dto, serializerSettings);
        }
    }

    /// <summary>
    /// Serialization binder that maps types named in the legacy namespace, which holds an extra
    /// "Altavel." segment, onto the configured target assemblies, where that segment is dropped.
    /// It binds only the program's own types (QuadeTra namespaces), arrays of them and the System
    /// collections and values they are written with; content naming any other type is refused.
    /// </summary>
    public class AltavelNamespaceSerializationBinder : DefaultSerializationBinder {
        private static readonly Logging.ILogger Logger = LoggerManager.GetLogger<AltavelNamespaceSerializationBinder>();

        private const string AltavelTypePrefix = "QuadeTra.LiveStats.Basketball.Altavel.";
        private const string BasketballTypePrefix = "QuadeTra.LiveStats.Basketball.";

        private readonly string[] targetAssemblyNames;
        private readonly ResolutionStrategy resolutionStrategy;

        public enum ResolutionStrategy {
            //Given a type, first see if we can resolve it as is, otherwise process the type
            //and try again after rewriting it
            Optimistic,
            //Given a type, first transform it and then try resolving it, only if can't resolve
            //it after transformation then run the original as a fallback
            Pessimistic
        }

        public AltavelNamespaceSerializationBinder(params Assembly[] targetAssemblies) : this(ResolutionStrategy.Optimistic, targetAssemblies) { }

        public AltavelNamespaceSerializationBinder(ResolutionStrategy resolutionStrategy, params Assembly[] targetAssemblies) {
            this.resolutionStrategy = resolutionStrategy;
            targetAssemblyNames = targetAssemblies.Select(a => a.GetName().Name).ToArray();
        }

        private bool IsConfiguredTargetAssembly(string assemblyName) => targetAssemblyNames.Contains(assemblyName);

        public override Type BindToType(string assemblyName, string typeName) {

            Type OptimisticBind() {
                try {
                    return base.BindToType(assemblyName, typeName);
                } catch (Exception e) {
                    if (!typeName.StartsWith(AltavelTypePrefix)) {
                        throw;
                    }

                    var transformedAssemblyName = assemblyName.Remove(BasketballTypePrefix.Length, "Altavel.".Length);
                    if (!IsConfiguredTargetAssembly(transformedAssemblyName)) {
                        Logger.Debug(e, "Couldn't bind type: {0}, {1}. Type appears to be in legacy namespace, but expected target assembly is not configured.", typeName, assemblyName);
                        throw;
                    }

                    var transformedTypeName = typeName.Remove(BasketballTypePrefix.Length, "Altavel.".Length);
                    Logger.Debug(e, "Couldn't bind type: {0}, {1}. Trying: {2}, {3}", typeName, assemblyName, transformedTypeName, transformedAssemblyName);
                    return base.BindToType(transformedAssemblyName, transformedTypeName);
                }
            }
            
            Type PessimisticBind() {
                if (typeName.StartsWith(AltavelTypePrefix)) {
                    var transformedAssemblyName = assemblyName.Remove(BasketballTypePrefix.Length, "Altavel.".Length);
                    if (IsConfiguredTargetAssembly(transformedAssemblyName)) {
                        var transformedTypeName = typeName.Remove(BasketballTypePrefix.Length, "Altavel.".Length);
                        return base.BindToType(transformedAssemblyName, transformedTypeName);
                    }

                    Logger.Debug("Couldn't bind type: {0}, {1}. Type appears to be in legacy namespace, but expected target assembly is not configured.", typeName, assemblyName);
                }

                return base.BindToType(assemblyName, typeName);
            }
            
            var binder = (resolutionStrategy != ResolutionStrategy.Pessimistic) ? OptimisticBind : (Func<Type>)PessimisticBind;
            return ProgramTypesSerializationBinder.ProgramType(binder(), typeName);
        }
    }
}
