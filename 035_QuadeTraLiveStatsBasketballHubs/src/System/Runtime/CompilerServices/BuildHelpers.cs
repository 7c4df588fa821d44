/*
 * Declares internal nullable-annotation attributes in the framework namespaces where they are
 * looked up by name, plus an empty Embedded marker. Each is sealed, not inherited, and allowed
 * once per target.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Property |
        AttributeTargets.Field |
        AttributeTargets.Event |
        AttributeTargets.Parameter |
        AttributeTargets.ReturnValue |
        AttributeTargets.GenericParameter,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// The single-byte form is wrapped in a one-element array, so readers always use
        /// NullableFlags.
        /// </summary>
        public NullableAttribute(byte flags)
        {
            NullableFlags = new byte[] { flags };
        }

        public NullableAttribute(byte[] flags)
        {
            NullableFlags = flags;
        }
    }

    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Struct |
        AttributeTargets.Method |
        AttributeTargets.Interface |
        AttributeTargets.Delegate,
        AllowMultiple = false, Inherited = false)]
    internal sealed class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        /// <summary>
        /// Holds one flag that applies across the whole annotated class, struct, method, interface
        /// or delegate.
        /// </summary>
        public NullableContextAttribute(byte flags)
        {
            Flag = flags;
        }
    }

}

namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
	}
}
