/*
 * Names the application setting kinds; underlying values follow declaration order from zero.
 */
namespace QuadeTra.LiveStats.Basketball.LocalStorage;

public enum ApplicationSettingType
{
    ActiveLicenseKey,
    LastInVenueFeedAccessDbUpdateTime
}
