/*
 * Holds the current user id, taken from the subject claim of a JWT access token. Initialize clears
 * it first, so an unreadable token or one without a subject leaves it null.
 */
using Microsoft.IdentityModel.JsonWebTokens;

namespace QuadeTra.LiveStats.Authentication;

public sealed class UserAuthenticationSession : IUserAuthenticationSession,
    IUserAuthenticationSessionInitializer
{
    private readonly JsonWebTokenHandler _jwtHandler = new();
    private string? _userId;

    public string? GetUserId()
    {
        return _userId;
    }

    public void Initialize(string token)
    {
        Clear();
        if (!_jwtHandler.CanReadToken(token))
        {
            return;
        }
        var jwt = _jwtHandler.ReadJsonWebToken(token);
        var subject = jwt.Subject;
        if (!string.IsNullOrEmpty(subject))
        {
            _userId = subject;
        }
    }

    public void Clear()
    {
        _userId = null;
    }
}
