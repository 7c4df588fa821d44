/*
 * Invalid-operation exception that UserAuthenticationService throws when an operation needs a user
 * token that was never provided.
 */
using System;

namespace QuadeTra.LiveStats.Authentication.Exceptions;

public sealed class UnsupportedAuthenticationOperation : InvalidOperationException
{
    public UnsupportedAuthenticationOperation(string message, Exception innerException) : base(message, innerException)
    {
    }

    public UnsupportedAuthenticationOperation(string message) : base(message)
    {
    }
}
