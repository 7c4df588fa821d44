/*
 * Records a head coach challenge made by a team at a game time, with an optional outcome and
 * subtype. Team and game clock can be edited after creation, and both stay non-null through the
 * constructor and SetTeam checks.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class HeadCoachChallenge : GameAction
    {
        private Team _team;
        private GameTime _gameTime;

        public override ActionType Type => ActionType.HeadCoachChallenge;
        public override GameTime GameTime => _gameTime;
        public override Team Team => _team;
        public HeadCoachChallengeOutcomeDto? Outcome { get; set; }
        public HeadCoachChallengeSubTypeDto? SubType { get; set; }

        public HeadCoachChallenge(int id, GameTime gameTime, Team team) : base(id)
        {
            ArgumentNullException.ThrowIfNull(gameTime, nameof(gameTime));
            ArgumentNullException.ThrowIfNull(team, nameof(team));            
            _gameTime = gameTime;
            _team = team;
        }

        /// <summary>
        /// Chains to the first constructor, so game time and team get the same null checks before
        /// the outcome and subtype are stored.
        /// </summary>
        public HeadCoachChallenge(
            int id,
            GameTime gameTime,
            Team team,
            HeadCoachChallengeOutcomeDto outcome,
            HeadCoachChallengeSubTypeDto? subType)
            : this(id, gameTime, team)
        {
            ArgumentNullException.ThrowIfNull(outcome, nameof(outcome));
            Outcome = outcome;
            SubType = subType;
        }

        public void SetGameClockTime(TimeSpan? value)
        {
            // The value returned by SetGameClockTime replaces the stored game time, which GameTime
            // then reports.
            _gameTime = _gameTime.SetGameClockTime(value);
        }

        public void SetTeam(Team team)
        {
            ArgumentNullException.ThrowIfNull(team, nameof(team));
            _team = team;
        }
    }
}
