/*
 * Decrypts a Base64 AES-CBC license payload to text. The key is the first 16 characters of the key
 * string, and the IV is the machine id trimmed or zero-padded to 16 characters.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient
{
    internal static class LicenseDataDecryptor
    {
        public static string Decrypt(string data, string keyString, string initVector)
        {
            Guard.ArgumentNotEmpty(keyString, nameof(keyString));
            Guard.ArgumentNotEmpty(initVector, nameof(initVector));
            Guard.ArgumentGreaterThan(keyString.Length, 16, nameof(keyString.Length));

            // Only the first 16 characters are used; as UTF-8, 16 ASCII characters give a 16-byte
            // AES-128 key.
            var correctKeyString = keyString.Length > 16
                ? keyString.Substring(0, 16)
                : keyString; 

            var iv = GetCorrectInitialisationVector(initVector);
            // Invalid Base64 throws FormatException here; the caller catches and logs it.
            var cipherData = Convert.FromBase64String(data);            
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Key = Encoding.UTF8.GetBytes(correctKeyString);
                aes.IV = Encoding.UTF8.GetBytes(iv);

                using (var decryptor = aes.CreateDecryptor(aes.Key, aes.IV))
                using (var ms = new MemoryStream(cipherData))
                using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                using (var reader = new StreamReader(cs))
                {
                    var result = reader.ReadToEnd();
                    return result;
                }                                
            }
        }
        
        private static string GetCorrectInitialisationVector(string initVector)
        {
            if(initVector.Length == 16)
            {
                return initVector;
            }
            
            if (initVector.Length > 16)
            {
                return initVector.Substring(0, 16);
            }
            
            // Short ids are padded with the character '0', so "ABC" becomes "ABC" followed by
            // thirteen '0' characters; longer ids keep their first 16.
            return initVector.PadRight(16, '0');
        }
    }    
}
