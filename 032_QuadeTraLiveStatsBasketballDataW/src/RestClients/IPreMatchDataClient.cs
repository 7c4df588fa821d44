using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients
{
    /// <summary>
    /// Loads a fixture's pre-match data from the data warehouse by fixture id.
    /// </summary>
    public interface IPreMatchDataClient
    {
        Task<Fixture> GetFixture(string fixtureId);
    }
}
