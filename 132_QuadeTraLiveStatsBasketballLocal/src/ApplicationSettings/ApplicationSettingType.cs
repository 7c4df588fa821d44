/*
 * Declares the contract for reading and writing string-valued application settings, each keyed by
 * one ApplicationSettingType member.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings
{
    public interface IApplicationSettingsRepository
    {
        /// <summary>
        /// The caller supplies the fallback, which defaults to an empty string.
        /// </summary>
        string Get(ApplicationSettingType settingType, string defaultValue = "");
        void Store(ApplicationSettingType settingType, string value);
    }

    public enum ApplicationSettingType
    {
        LastAgreedEulaHash = 0,
        LastAgreedEulaDateUtc = 1,
        ActiveLicenseKey = 2,
        MachineId = 3,
        EulaContent = 4,
        LastInVenueFeedAccessDbUpdateTime = 5
    }
}
