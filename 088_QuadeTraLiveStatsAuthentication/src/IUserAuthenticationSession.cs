/*
 * Separates reading the session's user id from filling it from a token and clearing it.
 */
namespace QuadeTra.LiveStats.Authentication;

public interface IUserAuthenticationSession
{
    string? GetUserId();
}

public interface IUserAuthenticationSessionInitializer
{
    void Initialize(string token);

    void Clear();
}
