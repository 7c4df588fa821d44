using System.Threading.Tasks;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch
{
    /// <summary>
    /// Loads the pre-match fixture of a fixture id from the data warehouse.
    /// </summary>
    public interface IPreMatchDataClient
    {
        Task<Fixture> GetFixture(string fixtureId);
    }
}
