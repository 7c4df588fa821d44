/*
 * Contract for a fixture's signatures: Get with only a fixture id returns an array, while adding a
 * type narrows Get to one signature and Delete to that type.
 */
namespace QuadeTra.LiveStats.LocalStorage.Signatures
{
    public interface ISignatureRepository
    {
        Signature[] Get(string fixtureId);

        Signature Get(string fixtureId, string type);
        void Store(Signature signature);
        void Delete(string fixtureId);
        void Delete(string fixtureId, string type);
    }
}
