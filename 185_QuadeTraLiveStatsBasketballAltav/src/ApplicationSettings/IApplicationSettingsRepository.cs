/*
 * Contract for reading and writing string settings keyed by ApplicationSettingType; the getter
 * takes an optional default value.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings
{
    public interface IApplicationSettingsRepository
    {
        string Get(ApplicationSettingType settingType, string defaultValue = "");

        void Store(ApplicationSettingType settingType, string value);
    }
}
