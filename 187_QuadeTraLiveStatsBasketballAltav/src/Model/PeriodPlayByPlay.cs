/*
 * Holds one period's play-by-play: the period, both teams' starters and the game actions appended
 * in call order. Actions can only be appended from inside the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model
{
	public class PeriodPlayByPlay
	{
		private readonly List<GameAction> gameActions;

		public Period Period { get; }
		public Player[] Team1Starters { get; }
		public Player[] Team2Starters { get; }
		public IEnumerable<GameAction> GameActions => this.gameActions;

		public PeriodPlayByPlay(Period period, IEnumerable<Player> team1Starters, IEnumerable<Player> team2Starters)
		{
			this.Period = period;
			// Each starter sequence is copied into a new array. A null sequence becomes an empty
			// array, so the starter properties are never null.
			this.Team1Starters = team1Starters?.ToArray() ?? new Player[0];
			this.Team2Starters = team2Starters?.ToArray() ?? new Player[0];

			this.gameActions = new List<GameAction>();
		}

		internal void AddGameAction(GameAction gameAction)
		{
			this.gameActions.Add(gameAction);
		}

	}
}
