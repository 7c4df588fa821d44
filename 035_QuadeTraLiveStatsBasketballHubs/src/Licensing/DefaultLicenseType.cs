/*
 * Three default license kinds, numbered 0, 1 and 2 in declaration order.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing
{
    public enum DefaultLicenseType
    {
        Fiba,
        Altavan,
        Altavel
    }
}
