/*
 * Identifies a signature by its type string; records compare by that value.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Signatures.Models;

public sealed record SignatureId
{
    public required string Type { get; init; }
}
