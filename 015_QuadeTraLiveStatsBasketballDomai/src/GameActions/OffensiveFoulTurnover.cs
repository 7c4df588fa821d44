/*
 * A turnover built from an offensive foul. Game time, player and location are read from the foul,
 * and the foul is reported as the parent. Setting the player or location, or validating a player,
 * always throws, so those edits must go through the foul. Possession goes to the opponent of the
 * fouling team.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class OffensiveFoulTurnover : Turnover
    {
        public Foul Foul { get; }

        public override GameTime GameTime => Foul.GameTime;

        public override long? PlayerId
        {
            get => Foul.PlayerId;
            set => throw ErrorCode.TurnoverOfGivenTypeCannotBeAllocatedToPlayer.Exception(string.Format(Properties.Resources.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, "Offensive Foul"));
        }

        public override CourtLocation Location
        {
            get => Foul.Location;
            set => throw ErrorCode.CannotChangeLocationForOffensiveFoulTurnover.Exception(Properties.Resources.CannotChangeLocationForOffensiveFoulTurnover);
        }
        
        /// <summary>
        /// The team is taken from the foul at construction, so a later change to the foul's team is
        /// not reflected in the turnover's team.
        /// </summary>
        public OffensiveFoulTurnover(int id, Foul foul) : base(id, foul.Team)
        {
            Foul = foul;
        }

        public override bool ValidatePlayerId(long? playerId)
        {
            throw ErrorCode.TurnoverOfGivenTypeCannotBeAllocatedToPlayer.Exception(string.Format(Properties.Resources.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, "Offensive Foul"));
        }

        public override TeamIdDto? GetBallPossession()
        {
            return Team.Opponent.Id;
        }

        public override GameAction GetParent()
        {
            return Foul;
        }
    }
}
