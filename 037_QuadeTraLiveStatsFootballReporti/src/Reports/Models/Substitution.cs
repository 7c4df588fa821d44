/*
 * One substitution: the incoming and outgoing players, their team and the time, all set once in
 * the constructor.
 */
using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models
{
    public sealed class Substitution
    {
        /// <summary>
        /// The incoming player comes before the outgoing one in the argument order.
        /// </summary>
        public Substitution(Player inPlayer, Player outPlayer, Team team, TimeSpan time)
        {
            InPlayer = inPlayer;
            OutPlayer = outPlayer;
            Team = team;
            Time = time;
        }

        public Player InPlayer { get; }
        public Player OutPlayer { get; }
        public Team Team { get; }
        public TimeSpan Time { get; }
    }
}
