/*
 * Keys that name the values an application settings repository can get and store.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings
{
    public enum ApplicationSettingType
    {
        LastAgreedEulaHash,

        LastAgreedEulaDateUtc,

        ActiveLicenseKey,

        MachineId
    }
}
