/*
 * Authentication exception that UserAuthenticationService.GetToken wraps handler failures in,
 * except UnsupportedAuthenticationOperation.
 */
using System;
using System.Security.Authentication;

namespace QuadeTra.LiveStats.Authentication.Exceptions;

public sealed class UserAuthenticationException : AuthenticationException
{
    public UserAuthenticationException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public UserAuthenticationException(string message) : base(message)
    {
    }
}
