/*
 * Holds one player's plus-minus figures for a report: time on and off court, the score change in
 * each state, and four stat counters, each split by whether the player was on court. Id and name
 * are read through the wrapped player record on every call. The shirt number is built into its own
 * object once, at construction.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ReportingService.ExtensionMethods;
using QuadeTra.LiveStats.Core;
using System;
namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavelReports.PlayerPlusMinus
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

		public string GetName(NamesFormat nameFormat) => this.playerInfo.FullName(nameFormat);

        public PlayerModel(PlayerInfoDto player)
        {
            Guard.ArgumentNotNull(player, nameof(player));

            this.playerInfo = player;

            // Every container is created here, so callers can add to Assists.WhileOnCourt or to
            // the score changes without null checks. The two TimeSpans start at zero.
            this.ShirtNumber = new ShirtNumber(this.playerInfo.ShirtNumber);
            this.ScoreChangeWhileOffCourt = new ScoreChange();
            this.ScoreChangeWhileOnCourt = new ScoreChange();
            this.Assists = new PlusMinusData();
            this.Rebounds = new PlusMinusData();
            this.Steals = new PlusMinusData();
            this.Turnovers = new PlusMinusData();

        }
	}
}
