/*
 * Converts a configuration string to T with Convert.ChangeType, unwrapping Nullable first, so "42"
 * becomes an int? of 42 and a null string becomes null.
 */
using System;

namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public static class ConfigValueConverter
    {
        public static T ConvertToType<T>(string configurationValue) {
            var type = typeof(T);

            //support nullable
            var nullableConvert = Nullable.GetUnderlyingType(type);

            if (nullableConvert != null)
            {
                return configurationValue is null ? default(T) : (T)Convert.ChangeType(configurationValue, nullableConvert);
            }

            return (T)Convert.ChangeType(configurationValue, type);
        }
    }
}
