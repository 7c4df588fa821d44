/*
 * Pairs a player ID with the status that player must hold for a logged action.
 */
namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

public class ActionPlayer(long id, RequiredPlayerStatus requiredStatus)
{
    public long Id { get; set; } = id;

    public RequiredPlayerStatus RequiredStatus { get; set; } = requiredStatus;
}
