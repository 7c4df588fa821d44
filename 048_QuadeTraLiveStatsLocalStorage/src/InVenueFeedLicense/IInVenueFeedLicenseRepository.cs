/*
 * Contract to look up one in-venue feed license by id, store one, or remove all stored licenses.
 */
namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;

public interface IInVenueFeedLicenseRepository
{
    InVenueFeedLicense? Get(string id);

    void Store(InVenueFeedLicense inVenueFeedLicense);

    void DeleteAll();
}
