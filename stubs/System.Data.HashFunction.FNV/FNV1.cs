// Replacement of the System.Data.HashFunction.FNV package (not served by any registry): the members
// that QuadeTra.LiveStats.RemoteDataStore.Client's HashHelper calls. FNV-1 (multiply, then xor each
// byte) over HashSizeInBits bits; the hash comes out least significant byte first.
using System.IO;
using System.Numerics;

namespace System.Data.HashFunction
{
    public interface IHashValue
    {
        byte[] Hash { get; }
    }
}

namespace System.Data.HashFunction.FNV
{
    public sealed class FNVConfig
    {
        public int HashSizeInBits { get; set; }

        public BigInteger Prime { get; set; }

        public BigInteger Offset { get; set; }
    }

    public interface IFNV1
    {
        IHashValue ComputeHash(Stream data);
    }

    public sealed class FNV1Factory
    {
        public static FNV1Factory Instance { get; } = new FNV1Factory();

        private FNV1Factory()
        {
        }

        /// <summary>
        /// The package throws for a null config or a HashSizeInBits that is not a positive multiple
        /// of 32; this stub checks neither, and a size that is not a multiple of 8 loses its top
        /// bits.
        /// </summary>
        public IFNV1 Create(FNVConfig config) => new FNV1(config.HashSizeInBits, config.Prime, config.Offset);

        private sealed class FNV1 : IFNV1
        {
            private readonly int _hashSizeInBits;
            private readonly BigInteger _prime;
            private readonly BigInteger _offset;
            private readonly BigInteger _mask;

            public FNV1(int hashSizeInBits, BigInteger prime, BigInteger offset)
            {
                _hashSizeInBits = hashSizeInBits;
                _prime = prime;
                _offset = offset;
                _mask = (BigInteger.One << hashSizeInBits) - 1;
            }

            public IHashValue ComputeHash(Stream data)
            {
                var hash = _offset;
                int value;
                while ((value = data.ReadByte()) != -1)
                {
                    hash = ((hash * _prime) & _mask) ^ value;
                }

                var bytes = new byte[_hashSizeInBits / 8];
                var written = hash.ToByteArray(isUnsigned: true, isBigEndian: false);
                Array.Copy(written, bytes, Math.Min(written.Length, bytes.Length));
                return new HashValue(bytes);
            }
        }

        private sealed record HashValue(byte[] Hash) : IHashValue;
    }
}
