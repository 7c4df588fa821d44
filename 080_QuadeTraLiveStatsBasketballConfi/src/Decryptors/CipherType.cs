namespace QuadeTra.LiveStats.Basketball.Configuration.Decryptors;

/// <summary>
/// Secret indexes by cipher: the per-environment decryptors hold the AES-encrypted secret at this index.
/// </summary>
public static class CipherType
{
    public const int AesEncryption = 2;
}
