/*
 * Records a fight as one action spanning both teams. It holds each side's fighters and free-throw
 * totals, plus confirmation and hold flags.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class FightingFoul : GameAction, IConfirmableGameAction, IHoldable
    {
        public FightingFoul(int id, GameTime gameTime) : base(id)
        {
            GameTime = gameTime;
        }

        public override ActionType Type => ActionType.FightingFoul;

        public override GameTime GameTime { get; }

        /// <summary>
        /// Never assigned, so it reads as null; per-team data lives in the lists and counts below.
        /// </summary>
        public override Team Team { get; }

        public int Team1TotalFreeThrowsToBeShot { get; set; }

        public int Team2TotalFreeThrowsToBeShot { get; set; }

        public List<FightingPerson> Team1Fighters { get; private set; } = new List<FightingPerson>();

        public List<FightingPerson> Team2Fighters { get; private set; } = new List<FightingPerson>();

        public bool IsInserted { get; init; }

        public bool IsConfirmed { get; private set; }

        public bool IsOnHold { get; set; }

        /// <summary>
        /// One-way: nothing here resets IsConfirmed to false.
        /// </summary>
        public void Confirm()
        {
            IsConfirmed = true;
        }

        public List<FightingPerson> GetTeamFighters(TeamIdDto teamId)
        {
            // Any id other than Team1 selects Team2. The live list is returned, so edits made by
            // callers change this foul.
            return teamId == TeamIdDto.Team1 ? Team1Fighters : Team2Fighters;
        }
    }
}
