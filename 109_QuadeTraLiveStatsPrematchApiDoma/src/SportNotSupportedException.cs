/*
 * Exception whose message names the given sport ID as not supported; it holds no other state.
 */
using System;

namespace QuadeTra.LiveStats.Prematch.Api.Domain.Shared
{
    public sealed class SportNotSupportedException : Exception
    {
        public SportNotSupportedException(long sportId) : base($"Sport (id {sportId}) is not supported")
        {
        }
    }
}
