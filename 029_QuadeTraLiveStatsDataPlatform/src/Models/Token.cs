/*
 * Pairs a token value with its UTC expiry. The explicit Deconstruct yields ExpiresAtUtc, then
 * Value.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record Token(DateTime ExpiresAtUtc, string Value)
{
    // ReSharper disable once InconsistentNaming
    public void Deconstruct(out DateTime ExpiresAtUtc, out string Value)
    {
        ExpiresAtUtc = this.ExpiresAtUtc;
        Value = this.Value;
    }
}
