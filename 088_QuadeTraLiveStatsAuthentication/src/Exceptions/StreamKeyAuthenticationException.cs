/*
 * Authentication exception for failed stream-key authentication; StreamKeyAuthenticationService
 * wraps handler errors in it and retries on it.
 */
using System;
using System.Security.Authentication;

namespace QuadeTra.LiveStats.Authentication.Exceptions;

public sealed class StreamKeyAuthenticationException : AuthenticationException
{
    public StreamKeyAuthenticationException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public StreamKeyAuthenticationException(string message) : base(message)
    {
    }
}
