namespace QuadeTra.LiveStats.RemoteStorage.Utils
{
    using Newtonsoft.Json;
    using System;
    using System.Linq;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// Binds only the program's own types (QuadeTra namespaces), arrays of them and the System
    /// collections and values they are written with; content naming any other type is refused.
    /// </summary>
    public sealed class ProgramTypesSerializationBinder : DefaultSerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            return ProgramType(base.BindToType(assemblyName, typeName), typeName);
        }

        /// <summary>
        /// Returns the bound type if it is one of the program's own; throws for any other.
        /// </summary>
        public static Type ProgramType(Type type, string typeName)
        {
            if (!IsProgramType(type))
            {
                throw new JsonSerializationException($"Type '{typeName}' is not allowed.");
            }

            return type;
        }

        private static bool IsProgramType(Type type)
        {
            if (type.IsArray)
            {
                return IsProgramType(type.GetElementType());
            }

            if (type.IsGenericType && !type.GetGenericArguments().All(IsProgramType))
            {
                return false;
            }

            return type.Namespace is "System.Collections.Generic" or "System.Collections.ObjectModel"
                || type == typeof(string) || type == typeof(object) || (type.IsValueType && type.Namespace == "System")
                || type.Namespace?.StartsWith("QuadeTra", StringComparison.Ordinal) == true;
        }
    }
}
