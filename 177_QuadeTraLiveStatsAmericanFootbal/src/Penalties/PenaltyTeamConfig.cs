/*
 * Describes a penalty's effect on one team as yardage plus optional down and spot-foul settings,
 * with flags derived from the down setting.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties
{
    public class PenaltyTeamConfig
    {
        public PenaltySpotFoulConfig? SpotFoulConfig { get; set; }

        public PenaltyDownConfig? DownConfig { get; set; }

        /// <summary>
        /// Each flag compares the same DownConfig, so at most one is true; all are false when it is
        /// null.
        /// </summary>
        public bool LossOfADown => DownConfig == PenaltyDownConfig.LossOfADown;
        public bool AutoFirstDown => DownConfig == PenaltyDownConfig.AutoFirstDown;
        public bool ConditionalFirstDown => DownConfig == PenaltyDownConfig.ConditionalFirstDown;
        public bool ConditionalLossOfADown => DownConfig == PenaltyDownConfig.ConditionalLossOfADown;

        public int Yards { get; set; }

        /// <summary>
        /// With no arguments, this gives zero yards and no down or spot-foul effect.
        /// </summary>
        public PenaltyTeamConfig(
            int yards = 0,
            PenaltyDownConfig? penaltyDownConfig = null,
            PenaltySpotFoulConfig? spotFoulConfig = null)
        {
            DownConfig = penaltyDownConfig;
            SpotFoulConfig = spotFoulConfig;
            Yards = yards;
        }
    }
}
