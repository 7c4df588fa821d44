/*
 * Holds one player's row in the plus-minus report: identity from PlayerInfoDto, plus playing time
 * and team statistics split into on-court and off-court parts. The report generator fills the
 * counters by adding to them, so the constructor creates every counter object up front.
 */
using System;

using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Core;
using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

namespace QuadeTra.LiveStats.Basketball.Altavel.ReportingService.PlayerPlusMinus
{
    public class PlayerModel
    {
        private readonly PlayerInfoDto playerInfo;

        public int Id => this.playerInfo.PlayerId;

        public ShirtNumber ShirtNumber { get; }

        public TimeSpan TimeOnCourt { get; set; }

        public TimeSpan TimeOffCourt { get; set; }

        public ScoreChange ScoreChangeWhileOnCourt { get; set; }

        public ScoreChange ScoreChangeWhileOffCourt { get; set; }

        public PlusMinusData Assists { get; set; }

        public PlusMinusData Rebounds { get; set; }

        public PlusMinusData Steals { get; set; }

        public PlusMinusData Turnovers { get; set; }

        public PlayerModel(PlayerInfoDto player)
        {
            // Checked before playerInfo is read for the shirt number below.
            Guard.ArgumentNotNull(player, "player");
            this.playerInfo = player;

            this.ShirtNumber = new ShirtNumber(this.playerInfo.ShirtNumber);
            // Counters start as fresh objects at zero, so the generator's += updates need no null
            // checks.
            this.ScoreChangeWhileOffCourt = new ScoreChange();
            this.ScoreChangeWhileOnCourt = new ScoreChange();
            this.Assists = new PlusMinusData();
            this.Rebounds = new PlusMinusData();
            this.Steals = new PlusMinusData();
            this.Turnovers = new PlusMinusData();
        }

        /// <summary>
        /// The name is formatted on demand, so one model serves whatever NamesFormat the template
        /// asks for.
        /// </summary>
        public string GetName(NamesFormat nameFormat) => this.playerInfo.FullName(nameFormat);
    }
}
