/*
 * Fetches a fixture's signatures as arrays for pre-game, post-game, signed protest and all signed
 * sets. It can also clear all signatures for that fixture.
 */
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Models;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;

public interface IGameSignatureService
{
    GameSignature[] GetPostGameSignatures(string fixtureId);

    GameSignature[] GetPreGameSignatures(string fixtureId);

    GameSignature[] GetSignedGameProtestSignatures(string fixtureId);

    GameSignature[] GetAllSignedGameSignatures(string fixtureId);
    
    void ClearAllSignatures(string fixtureId);
}
