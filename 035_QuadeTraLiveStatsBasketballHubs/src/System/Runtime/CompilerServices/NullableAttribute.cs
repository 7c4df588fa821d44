/*
 * Internal attribute that keeps a byte array of nullability flags in NullableFlags. It may be
 * applied once to a class, property, field, event, parameter, return value or generic parameter,
 * and it is not inherited.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class |
                    AttributeTargets.Property |
                    AttributeTargets.Field |
                    AttributeTargets.Event |
                    AttributeTargets.Parameter |
                    AttributeTargets.ReturnValue |
                    AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// The single-byte form wraps the value in a one-element array, so NullableFlags is always
        /// an array.
        /// </summary>
        public NullableAttribute(byte b)
        {
            NullableFlags = new byte[] {b};
        }

        /// <summary>
        /// The array form stores the caller's array as given, without copying it.
        /// </summary>
        public NullableAttribute(byte[] b)
        {
            NullableFlags = b;
        }
    }
}
