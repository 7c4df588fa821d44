/*
 * Declares the single asynchronous call that fetches a Fixture by its string identifier.
 */
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.PreMatch
{
    public interface IPreMatchDataClient
    {
        Task<Fixture> GetFixture(string fixtureId);
    }
}
