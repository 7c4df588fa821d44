/*
 * Contract to list all referee sign-offs, or fetch, store and delete one by its fixture id.
 */
namespace QuadeTra.LiveStats.LocalStorage.Officials
{
    public interface IRefereeSignOffRepository
    {
        RefereeSignOff[] GetAll();
        RefereeSignOff Get(string fixtureId);
        void Store(RefereeSignOff refereeSignOff);
        void Delete(string fixtureId);
    }
}
