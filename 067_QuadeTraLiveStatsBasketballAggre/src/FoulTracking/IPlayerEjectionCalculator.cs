/*
 * Contract for finding, within a fixture, a player's ejection reason or disqualification result
 * from a list of fouls.
 */
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public interface IPlayerEjectionCalculator
{
    EjectionReason FindEjectionReason(string fixtureId, long player, Foul[] allFouls);

    DisqualificationResult FindDisqualificationResult(string fixtureId, long playerId, Foul[] teamFouls);
}
