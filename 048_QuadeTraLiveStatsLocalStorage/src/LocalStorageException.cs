/*
 * Exception type for local storage errors, with an optional inner exception for the underlying
 * cause.
 */
namespace QuadeTra.LiveStats.LocalStorage;

public sealed class LocalStorageException : Exception
{
    public LocalStorageException(string message) : base(message)
    {
    }

    public LocalStorageException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
