/*
 * Contract for signalling that the list of existing games has changed.
 */
namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;

public interface IExistingGamesNotifier
{
    void NotifyGamesUpdated();
}
