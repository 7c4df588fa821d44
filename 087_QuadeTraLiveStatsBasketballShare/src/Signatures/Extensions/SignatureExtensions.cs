/*
 * Adds lookup helpers over signature arrays: TryGet returns the first signature of a type, and
 * IsPending treats a missing signature as not pending.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Extensions;

public static class SignatureExtensions
{
    public static bool TryGet(this SignatureDto[] value, SignatureTypeDto signatureType, out SignatureDto? signature)
    {
        signature = value.FirstOrDefault(x => x.Type == signatureType);

        return signature is not null;
    }

    public static bool IsPending(this SignatureDto? value)
    {
        return value?.Status is SignatureStatusDto.Pending;
    }
}
