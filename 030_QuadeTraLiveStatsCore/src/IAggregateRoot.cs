/*
 * Declares an aggregate root as a disposable object exposing a covariant identifier.
 */
using System;

namespace QuadeTra.LiveStats.Core
{
    public interface IAggregateRoot<out TId> : IDisposable
    {
        TId Id { get; }
    }
}
