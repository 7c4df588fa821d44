/*
 * Connects the local-storage signature repository to the model types, keyed by fixture id and
 * signature type. Reads turn stored status names back into SignatureStatus with Enum.Parse, and
 * Save writes the enum name, so the two must round-trip. Targeted reads report a missing entry as
 * Pending with null data, while GetAll returns only what is stored.
 */
using QuadeTra.LiveStats.LocalStorage.Signatures;
using QuadeTra.LiveStats.Signatures.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Signature = QuadeTra.LiveStats.Signatures.Models.Signature;
using StoredSignature = QuadeTra.LiveStats.LocalStorage.Signatures.Signature;

namespace QuadeTra.LiveStats.Signatures;

public sealed class SignatureService : ISignatureService
{
    private readonly ISignatureRepository _signatureRepository;

    public SignatureService(ISignatureRepository signatureRepository)
    {
        _signatureRepository = signatureRepository;
    }

    public Signature Get(string fixtureId, SignatureId signatureId)
    {
        var signature = _signatureRepository.Get(fixtureId, signatureId.Type);

        return new Signature
        {
            Status = signature == null ? SignatureStatus.Pending : Enum.Parse<SignatureStatus>(signature.Status),
            Data = signature?.Data,
            Id = signatureId
        };
    }

    public IEnumerable<Signature> GetMultiple(string fixtureId, params SignatureId[] signatureIds)
    {
        // Runs lazily on the first enumeration, not at the call, fetching the fixture's stored
        // signatures once and then matching each requested id by Type in memory.
        var signatures = _signatureRepository.Get(fixtureId);

        foreach (var signatureId in signatureIds)
        {
            // If several stored entries share a Type, the first in repository order is used.
            var signature = signatures.FirstOrDefault(x => x.Type == signatureId.Type);

            yield return new Signature
            {
                Status = signature == null ? SignatureStatus.Pending : Enum.Parse<SignatureStatus>(signature.Status),
                Data = signature?.Data,
                Id = signatureId
            };
        }
    }

    public void Save(string fixtureId, Signature signature)
    {
        _signatureRepository.Store(new StoredSignature
        {
            FixtureId = fixtureId,
            Type = signature.Id.Type,
            Status = signature.Status.ToString(),
            Data = signature.Data
        });
    }

    public void Clear(string fixtureId, SignatureId signatureId)
    {
        _signatureRepository.Delete(fixtureId, signatureId.Type);
    }

    public void ClearMultiple(string fixtureId, params SignatureId[] signatureIds)
    {
        foreach (var signatureId in signatureIds)
        {
            _signatureRepository.Delete(fixtureId, signatureId.Type);
        }
    }

    public Signature[] GetAll(string fixtureId)
    {
        // Unlike Get and GetMultiple, types that were never stored are left out rather than
        // reported as Pending; Enum.Parse throws if a stored status is not a member name.
        return _signatureRepository.Get(fixtureId).Select(s => new Signature
        {
            Status = Enum.Parse<SignatureStatus>(s.Status),
            Data = s.Data,
            Id = new SignatureId { Type = s.Type }
        }).ToArray();
    }

    public void ClearAll(string fixtureId)
    {
        _signatureRepository.Delete(fixtureId);
    }
}
