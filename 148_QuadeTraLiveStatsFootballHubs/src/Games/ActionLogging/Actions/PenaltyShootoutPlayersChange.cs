/*
 * Records the shoot-out line-up for both teams: each side's goalkeeper id and an array of taker
 * ids. The constructor keeps the caller's array references, so the action and the caller share
 * those arrays, and a later change to an element is visible through both.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public class PenaltyShootoutPlayersChange : GameAction, IContainerMasterAction
    {
        [DataMember(Name = "teamOneGoalkeeper")]
        public int TeamOneGoalkeeper { get; set; }

        [DataMember(Name = "teamTwoGoalkeeper")]
        public int TeamTwoGoalkeeper { get; set; }

        [DataMember(Name = "teamOneTakers")]
        public int[] TeamOneTakers { get; set; }

        [DataMember(Name = "teamTwoTakers")]
        public int[] TeamTwoTakers { get; set; }

        public PenaltyShootoutPlayersChange(int id,
                                            GameTime gameTime,
                                            int[] teamOneTakers,
                                            int teamOneGoalkeeper,
                                            int[] teamTwoTakers,
                                            int teamTwoGoalkeeper) : base(id, gameTime)
        {
            TeamOneTakers = teamOneTakers;
            TeamTwoTakers = teamTwoTakers;
            TeamOneGoalkeeper = teamOneGoalkeeper;
            TeamTwoGoalkeeper = teamTwoGoalkeeper;
        }

        /// <summary>
        /// Declared public rather than as an explicit interface member, so it can be called on the
        /// class directly as well as through IContainerMasterAction.
        /// </summary>
        public ActionContainer WrapInContainer() => new PenaltyShootoutPlayersChangeContainer(this);
    }
}
