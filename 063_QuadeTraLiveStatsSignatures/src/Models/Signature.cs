/*
 * Immutable signature value with its status, data payload and identifying type; all three must be
 * set when it is created.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.Signatures.Models;

public sealed record Signature
{
    public required SignatureStatus Status { get; init; }
    public required string Data { get; init; }
    public required SignatureId Id { get; init; }
}
