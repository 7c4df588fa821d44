/*
 * Pairs a data-contract signature type with the signature record the signature service returned
 * for it.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Signatures.Models;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Models;

public sealed record GameSignature
{
    public required SignatureTypeDto Type { get; init; }
    public required Signature Signature { get; init; }
}
