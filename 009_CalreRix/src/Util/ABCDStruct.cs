/*
 * Internal value type grouping four unsigned 32-bit words, copied by value.
 */
namespace CalreRix.Util
{
    internal struct ABCDStruct
    {
        public uint A;
        public uint B;
        public uint C;
        public uint D;
    }
}
