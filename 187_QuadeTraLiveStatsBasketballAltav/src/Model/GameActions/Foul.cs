/*
 * Records a foul of a given type by a team, optionally with a player. The display text joins a
 * generic foul label with a label for the type, and falls back to the generic label alone for any
 * type the switch does not list. Its stats contribution is one foul. The summary text reports the
 * snapshots that StatsSummaryAggregator.Process attached: the player's count for the whole game,
 * and the team's count, which that aggregator resets to zero whenever the period changes.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public sealed class Foul : GameAction
    {
        public FoulType Type { get; internal set; }

        public Foul(int id, GameTime time, TeamIdDto teamId, FoulType type) 
            : base (id)
        {
            Time = time;
            TeamId = teamId;
            Type = type;
        }

        public override string GetDisplayString()
        {
            string foulTypeString;

            // Every listed type assigns foulTypeString and breaks, and the default returns early,
            // so the interpolation below never reads an unassigned value.
            switch (Type)
            {
                case FoulType.BenchTechnical:
                {
                    foulTypeString = Resources.FoulTypeBenchTechnical;
                    break;
                }
                case FoulType.CoachDisqualifying:
                {
                    foulTypeString = Resources.FoulTypeCoachDisqualifying;
                    break;
                }
                case FoulType.CoachTechnical:
                {
                    foulTypeString = Resources.FoulTypeCoachTechnical;
                    break;
                }
                case FoulType.DisqualifyingShooting:
                {
                    foulTypeString = Resources.FoulTypeDisqualifyingShooting;
                    break;
                }
                case FoulType.Offensive:
                {
                    foulTypeString = Resources.FoulTypeOffensice;
                    break;
                }
                case FoulType.Disqualifying:
                {
                    foulTypeString = Resources.FoulTypeDisqualifying;
                    break;
                }
                case FoulType.NonShooting:
                {
                    foulTypeString = Resources.FoulTypeNonShooting;
                    break;
                }
                case FoulType.Shooting:
                {
                    foulTypeString = Resources.FoulTypeShooting;
                    break;
                }
                case FoulType.Technical:
                {
                    foulTypeString = Resources.FoulTypeTechnical;
                    break;
                }
                case FoulType.Unsportsmanlike:
                {
                    foulTypeString = Resources.FoulTypeUnsportsmanlike;
                    break;
                }
                case FoulType.UnsportsmanlikeShooting:
                {
                    foulTypeString = Resources.FoulTypeUnsportsmanlikeShooting;
                    break;
                }
                default:
                {
                    return Resources.Foul;
                }
            }

            return $"{Resources.Foul} {foulTypeString}";
        }

        public override string GetShortDisplayString()
        {
            return Resources.FoulShort;
        }
        
        public override string GetGameSummaryDisplayString()
        {
            // With a player, both counts are shown: a player's third foul that is the team's
            // second of the period gives "(3 - 2)". Without a player only the team count appears,
            // e.g. "(2)". StatsSummaryForTeam is read with no null check, so Process must have run
            // for this foul first.
            return StatsSummaryForPlayer != null
                ? $"({StatsSummaryForPlayer.FoulsCount} - {StatsSummaryForTeam.FoulsCount})"
                : $"({StatsSummaryForTeam.FoulsCount})";
        }

        internal override StatsSummary ConvertToStatsSummary()
        {
            return new StatsSummary {FoulsCount = 1};
        }
    }
}
