/*
 * Lets an action report the players it involves as an enumerable.
 */
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging.Interfaces;

public interface IPlayerGameAction
{
	IEnumerable<ActionPlayer> GetPlayers();
}
