/*
 * Reads process environment variables and converts their text to a requested type with
 * Convert.ChangeType. Every Get method routes through TryGetValue and differs only in what it
 * returns when the variable is absent.
 */
using System;

namespace QuadeTra.LiveStats.Infrastructure
{
    public static class EnvironmentVariablesHelper
    {
        public static Nullable<T> GetValueOrNullableStruct<T>(string environmentVariableName) where T : struct, IConvertible
        {
            if (TryGetValue(environmentVariableName, out T environmentVariable))
            {
                return environmentVariable;
            }
            else
            {
                return Activator.CreateInstance<T>();
            }
        }

        public static T GetValueOrNull<T>(string environmentVariableName) where T : class
        {
            if (TryGetValue(environmentVariableName, out T environmentVariable))
            {
                return environmentVariable;
            }

            return default;
        }

        public static T GetValueOrDefault<T>(string environmentVariableName, T defaultValue) where T : IConvertible
        {
            if (TryGetValue(environmentVariableName, out T environmentVariable))
            {
                return environmentVariable;
            }

            return defaultValue;
        }

        /// <summary>
        /// Each call takes a fresh snapshot of all variables. A value that is present but can't be
        /// converted, such as "abc" read as int, makes ChangeType throw instead of returning false.
        /// </summary>
        public static bool TryGetValue<T>(string environmentVariableName, out T value)
        {
            var environmentVariables = Environment.GetEnvironmentVariables();
            if (environmentVariables.Contains(environmentVariableName))
            {
                var environmentVariable = environmentVariables[environmentVariableName];
                value = (T)ConvertToType<T>(environmentVariable.ToString());
                return true;
            }

            value = default;
            return false;
        }

        private static T ConvertToType<T>(string configurationValue)
        {
            var type = typeof(T);

            // For a Nullable<T> target the text is converted to the underlying type. For example,
            // "42" read as int? becomes int 42, which is then cast back to int?.
            var nullableType = Nullable.GetUnderlyingType(type);
            if (nullableType != null)
            {
                return configurationValue is null ? default : (T)Convert.ChangeType(configurationValue, nullableType);
            }

            return (T)Convert.ChangeType(configurationValue, type);
        }
    }
}
