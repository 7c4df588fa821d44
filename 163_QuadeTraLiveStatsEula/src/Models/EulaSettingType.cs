/*
 * Their ToString names serve as the keys in application settings.
 */
namespace QuadeTra.LiveStats.Eula.Models
{
    public enum EulaSettingType
    {
        LastAgreedEulaHash,
        LastAgreedEulaDateUtc,
        EulaContent,
    }
}
