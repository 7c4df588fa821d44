/*
 * Decrypts Base64 AES-CBC ciphertext into a string, using a text key and a text initialization
 * vector, each brought to 16 characters. Decrypt validates its inputs, builds the cipher through
 * GetAlgorithm, then reads the whole plaintext through a CryptoStream.
 */
using System.Security.Cryptography;
using System.Text;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Licensing.Services
{
    public static class LicenseDecrypter
    {
        public static string Decrypt(string data, string key, string initializationVector)
        {
            Guard.ArgumentNotEmpty(key, nameof(key));
            Guard.ArgumentNotEmpty(initializationVector, nameof(initializationVector));
            // Keys shorter than 16 characters are rejected, so Truncate always yields exactly 16
            // key characters.
            Guard.ArgumentGreaterOrEqual(key.Length, 16, nameof(key.Length));

            // Throws FormatException when the data is not valid Base64.
            var buffer = Convert.FromBase64String(data);

            using var aes = GetAlgorithm(key, initializationVector);

            using var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
            using var memoryStream = new MemoryStream(buffer);
            using var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
            using var streamReader = new StreamReader(cryptoStream);

            // StreamReader decodes the plaintext as UTF-8 by default; a wrong key or IV typically
            // surfaces here as a padding error.
            return streamReader.ReadToEnd();
        }

        private static Aes GetAlgorithm(string key, string initializationVector)
        {
            static string Truncate(string value)
            {
                const int maximumLength = 16;

                if (value.Length < maximumLength)
                {
                    return value;
                }

                return value.Substring(0, maximumLength);
            }

            static string Normalize(string vector)
            {
                const int requiredLength = 16;

                if (vector.Length >= requiredLength)
                {
                    return Truncate(vector);
                }

                // Short vectors are right-padded with '0': "abc123" becomes "abc1230000000000".
                return vector.PadRight(requiredLength, '0');
            }

            var keyText = Truncate(key);
            var vectorText = Normalize(initializationVector);

            // UTF-8 byte counts equal character counts only for ASCII text; then both arrays are
            // 16 bytes, giving AES-128.
            var vector = Encoding.UTF8.GetBytes(vectorText);
            var keyBytes = Encoding.UTF8.GetBytes(keyText);

            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;

            aes.Key = keyBytes;
            aes.IV = vector;

            return aes;
        }
    }
}
