/*
 * Contract for listing all known countries and finding one by its IOC code.
 */
namespace QuadeTra.LiveStats.Countries
{
    public interface ICountryRegistry
    {
        Country[] GetAllCountries();
        Country FindByIocCode(string iocCode);
    }
}
