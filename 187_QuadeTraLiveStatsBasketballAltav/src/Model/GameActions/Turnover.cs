/*
 * Defines the turnover categories and a game action for one team's turnover, optionally linked to
 * a foul that it reports as its parent. The action renders a localized label for each category and
 * a short label. For the game summary it shows a count taken from the player's stats, or from the
 * team's stats when there are none for the player. Toward stats it counts as a single turnover.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public enum TurnoverType
    {
        None,
        OffensiveGoalTending,
        BallHandling,
        BadPass,
        OverAndBack,
        BackCourt,
        DoubleDribble,
        OutofBounds,
        Travel,
        ShotClock,
        Defensive,
        Offensive,
        Sec3,
        Sec5,
        Sec8,
        Sec24,
        Other
    }

    public sealed class Turnover : GameAction
    {
        /// <summary>
        /// Set only at construction; it is null when no foul was passed, and GetParent then returns
        /// null.
        /// </summary>
        public Foul Foul { get; }

        public TurnoverType Type { get; internal set; }

        /// <summary>
        /// Type is not set here, so it stays None until internal code assigns it, and until then
        /// the label falls back to the plain turnover text.
        /// </summary>
        public Turnover(int id, GameTime time, TeamIdDto teamId, Foul foul = null) : base(id)
        {
            Foul = foul;
            Time = time;
            TeamId = teamId;
        }

        public override string GetDisplayString()
        {
            // Each listed category yields the turnover label, a space, then the category text; for
            // example, Travel gives the Turnover resource followed by the TurnoverTypeTravel
            // resource.
            switch (Type)
            {
                case TurnoverType.BackCourt:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeBackCourt}";
                case TurnoverType.BadPass:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeBadPass}";
                case TurnoverType.BallHandling:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeBallHandling}";
                case TurnoverType.Defensive:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeDefensive}";
                case TurnoverType.DoubleDribble:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeDoubleDribble}";
                case TurnoverType.Offensive:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeOffensive}";
                case TurnoverType.OffensiveGoalTending:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeOffensiveGoalTending}";
                case TurnoverType.OutofBounds:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeOutofBounds}";
                case TurnoverType.OverAndBack:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeOverAndBack}";
                case TurnoverType.ShotClock:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeShotClock}";
                case TurnoverType.Travel:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeTravel}";
                case TurnoverType.Sec3:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeSec3}";
                case TurnoverType.Sec5:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeSec5}";
                case TurnoverType.Sec8:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeSec8}";
                case TurnoverType.Sec24:
                    return $"{Resources.Turnover} {Resources.TurnoverTypeSec24}";
                // None, Other and any value not listed above all reach this branch and get the
                // plain turnover label with no category.
                default:
                    return Resources.Turnover;
            }
        }

        public override string GetShortDisplayString()
        {
            return Resources.TurnoverShort;
        }

        public override GameAction GetParent()
        {
            return Foul;
        }

        /// <summary>
        /// Uses the player summary when one is present, otherwise the team summary; a player
        /// summary with 3 turnovers yields "(3)".
        /// </summary>
        public override string GetGameSummaryDisplayString()
        {
            return $"({StatsSummaryForPlayer?.TurnoversCount ?? StatsSummaryForTeam.TurnoversCount})";
        }

        /// <summary>
        /// Each turnover contributes a summary holding a turnover count of one.
        /// </summary>
        internal override StatsSummary ConvertToStatsSummary() => new StatsSummary { TurnoversCount = 1 };
    }
}
