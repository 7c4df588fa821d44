/*
 * Describes one roster player as the goals aggregation sees them: identity, jersey and position,
 * plus season totals and counters that the goal replay raises during the game. Totals combine both
 * sources, copies give goal records a fixed snapshot, and resetting clears only the in-game part
 * before each replay.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models
{
    using System;

    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

    public class Player
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public TeamId TeamId { get; set; }

        public Guid Id { get; set; }

        public string JerseyNumber { get; set; }

        public PlayerPosition Position { get; set; }

        public int GoalsThisGame { get; set; }

        public int SeasonGoals { get; set; }

        public int AssistsThisGame { get; set; }

        public int SeasonAssists { get; set; }

        public bool StartingPlayer { get; set; }

        /// <summary>
        /// Season plus game, for example SeasonGoals 10 and GoalsThisGame 2 give 12.
        /// </summary>
        public int TotalGoals => this.SeasonGoals + this.GoalsThisGame;

        public int TotalAssists => this.SeasonAssists + this.AssistsThisGame;

        /// <summary>
        /// Returns a new Player with every field copied, so later replays that change this player
        /// do not alter a copy already stored in a goal.
        /// </summary>
        public Player GetCopy()
        {
            return new Player
            {
                FirstName = FirstName,
                LastName = LastName,
                TeamId = TeamId,
                Id = Id,
                JerseyNumber = JerseyNumber,
                Position = Position,
                GoalsThisGame = GoalsThisGame,
                SeasonGoals = SeasonGoals,
                AssistsThisGame = AssistsThisGame,
                SeasonAssists = SeasonAssists,
                StartingPlayer = StartingPlayer
            };
        }

        /// <summary>
        /// Season figures and the starting flag are kept, because a replay only recounts what
        /// happened in this game.
        /// </summary>
        public void ResetStats()
        {
            this.GoalsThisGame = 0;
            this.AssistsThisGame = 0;
        }
    }
}
