/*
 * Declares lookup of a country by its IOC code for registry implementations.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Countries
{
    public interface ICountryRegistry
    {
        Country FindByIocCode(string iocCode);
    }
}
