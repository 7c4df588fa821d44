/*
 * Builds result objects for game manager operations on a fixture, through two factory methods that
 * fill the success flag, the fixture id and, on failure, the error message.
 */
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure
{
    public class GameManagerOperationResultViewModel : ResultViewModelBase
    {
        public static GameManagerOperationResultViewModel Success(string fixtureId)
        {
            return new GameManagerOperationResultViewModel {FixtureId = fixtureId, WasSuccessful = true};
        }

        public static GameManagerOperationResultViewModel Failure(string fixtureId, string errorMsg)
        {
            return new GameManagerOperationResultViewModel {FixtureId = fixtureId, WasSuccessful = false, ExceptionMessage = errorMsg};
        }
    }
}
