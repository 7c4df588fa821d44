/*
 * Asynchronously fetches the pre-match fixture for a fixture id.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients
{
    public interface IPreMatchDataClient
    {
        Task<Fixture> GetFixture(string fixtureId);
    }
}
