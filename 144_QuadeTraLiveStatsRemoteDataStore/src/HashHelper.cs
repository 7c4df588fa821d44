using System;
using System.IO;
using System.Text;
using System.Data.HashFunction.FNV;
using System.Data.HashFunction;

namespace QuadeTra.LiveStats.RemoteDataStore.Client
{
    public class HashHelper
    {
        /// <summary>
        /// A new provider is built on each call, so no state is shared between calls.
        /// </summary>
        public static string GetHash(string data)
        {
            // using a 64-bit Fowler–Noll–Vo (FNV) non-cryptographic hash
            var hashProvider = FNV1Factory.Instance.Create(new FNVConfig()
            {
                HashSizeInBits = 64,
                Prime = 1099511628211, // standard 64-bit FNV prime
                Offset = 14695981039346656037  // standard 64-bit FNV offset basis
            });
            // Text is hashed as its UTF-8 bytes, so equal strings always give equal fingerprints;
            // a null data throws ArgumentNullException from GetBytes.
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
            {
                // With HashSizeInBits set to 64, the result holds 8 bytes.
                var hash = hashProvider.ComputeHash(stream);
                // Convert hash to a string
                return Encoding.UTF8.GetString(hash.Hash);
            }
        }
    }
}
