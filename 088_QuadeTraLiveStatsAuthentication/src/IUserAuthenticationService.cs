/*
 * Adds a way to supply a user access token and to be told of login changes.
 */
using System;

namespace QuadeTra.LiveStats.Authentication;

public interface IUserAuthenticationService : IAuthenticationService
{
    void SetAccessToken(string token);

    event EventHandler<UserLoginStatusEventArgs> UserLoginStatusChanged;
}
