/*
 * These are the leagues. DecryptCipher has no decryption route for Altavel.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration;

public enum League
{
    Fiba = 0,
    Altavan = 1,
    Altavel = 2
}
