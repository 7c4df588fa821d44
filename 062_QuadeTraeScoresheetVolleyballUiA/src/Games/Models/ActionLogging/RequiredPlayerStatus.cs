/*
 * Statuses a player may be required to have; this enum carries no serialization attributes.
 */
namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

public enum RequiredPlayerStatus
{
    OnCourt,
    
    OnBench,
    
    Active,
}
