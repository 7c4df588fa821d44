/*
 * Builds metric names by joining a type name, the calling member's name and an optional
 * description with a separator. The type name is worked out once, at construction. ReflectedName
 * relies on CallerMemberName, so the caller's method or property name is filled in whenever that
 * argument is omitted.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace QuadeTra.LiveStats.Instrumentation
{
    public sealed class MetricNameGenerator
    {
        private readonly string namePartSeperator;

        private readonly string declaringTypeName;

        internal MetricNameGenerator(Type declaringType, string namePartSeperator)
        {
            this.namePartSeperator = namePartSeperator;
            declaringTypeName = GetDeclaringTypeName(declaringType);
        }

        public static MetricNameGenerator Create<TDeclaringType>(string namePartSeperator = "-")
        {
            return Create(typeof(TDeclaringType), namePartSeperator);
        }

        public static MetricNameGenerator Create(Type declaringType, string namePartSeperator = "-")
        {
            return new MetricNameGenerator(declaringType, namePartSeperator);
        }

        public string ReflectedName(string description = null, [CallerMemberName] string methodName = "")
        {
            // Only null leaves out the description part. An empty string still adds a trailing
            // separator: for example, Orders-Save- with the default separator.
            if (description == null)
            {
                return declaringTypeName + namePartSeperator + methodName;
            }
            var cleanedDescription = CleanDescription(description);
            return declaringTypeName + namePartSeperator + methodName + namePartSeperator + cleanedDescription;
        }

        private static string CleanDescription(string description)
        {
            if (string.IsNullOrEmpty(description))
            {
                return description;
            }
            // Each run of one or more of the listed punctuation characters becomes a single
            // hyphen, whatever separator was chosen. For example, get/items?id becomes
            // get-items-id, and a//b becomes a-b. Dots and spaces are kept.
            return Regex.Replace(description, "(:|\\/|\\\\|\\?|#|\\[|\\]|\\@|\\!|\\$|\\&|\\'|\\(|\\)|\\*|\\+|\\,|\\;|\\=)+", "-");

        }

        private static string GetDeclaringTypeName(Type declaringType)
        {
            if (declaringType.GetTypeInfo().IsGenericType)
            {
                // A generic type's name carries a backtick and its arity, as in List`1, and that
                // suffix is cut off to give List. Non-generic names are returned unchanged.
                var nameLength = declaringType.Name.IndexOf('`');
                if (nameLength >= 0)
                {
                    return declaringType.Name.Substring(0, nameLength);
                }
            }
            return declaringType.Name;
        }
    }
}
