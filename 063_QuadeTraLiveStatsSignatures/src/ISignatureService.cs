/*
 * Defines per-fixture signature operations: read one, several or all signatures, save one, and
 * clear by one id, several ids or the whole fixture, all keyed by fixture id and signature type.
 */
using QuadeTra.LiveStats.Signatures.Models;

using System.Collections.Generic;

namespace QuadeTra.LiveStats.Signatures;

public interface ISignatureService
{
    Signature Get(string fixtureId, SignatureId signatureId);
    IEnumerable<Signature> GetMultiple(string fixtureId, params SignatureId[] signatureIds);
    void Save(string fixtureId, Signature signature);
    void Clear(string fixtureId, SignatureId signatureId);
    void ClearMultiple(string fixtureId, params SignatureId[] signatureIds);
    Signature[] GetAll(string fixtureId);
    void ClearAll(string fixtureId);
}
