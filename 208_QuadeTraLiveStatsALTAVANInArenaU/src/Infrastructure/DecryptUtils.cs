using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure
{
    /// <summary>
    /// Stand-in: the product hides its own secrets behind this decryption, which is not rebuilt
    /// here. Decrypt always throws, so App's Graylog setup reports the failure and the program
    /// runs with file logging only.
    /// </summary>
    public static class DecryptUtils
    {
        public static string Decrypt(string encryptedText)
        {
            throw new NotSupportedException("Decrypting stored secrets is not available in this build; Graylog logging is off.");
        }
    }
}
