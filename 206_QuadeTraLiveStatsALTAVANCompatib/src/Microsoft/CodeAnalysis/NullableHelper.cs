/*
 * Declares internal attribute types under the namespaces where nullable reference annotations are
 * looked up, so nullable annotations can be used when the target framework lacks these types.
 * EmbeddedAttribute marks them as internal to this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute { };
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Event |
        AttributeTargets.Field |
        AttributeTargets.GenericParameter |
        AttributeTargets.Parameter |
        AttributeTargets.Property |
        AttributeTargets.ReturnValue,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed class NullableAttribute: Attribute
    {
        /// <summary>
        /// Holds one flag byte per annotated type part.
        /// </summary>
        public readonly byte[] NullableFlags;

        /// <summary>
        /// The single-byte form wraps the value in a one-element array, so readers can handle both
        /// forms through NullableFlags.
        /// </summary>
        public NullableAttribute(byte a) => NullableFlags = new byte[] { a };
        public NullableAttribute(byte[] a) => NullableFlags = a;
    }

    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Delegate | AttributeTargets.Interface | AttributeTargets.Method,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed class NullableContextAttribute: Attribute
    {
        /// <summary>
        /// A default flag for every member in the annotated scope.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte a) => Flag = a;
    }
}
