/*
 * Penalty settings for one side: optional spot-foul and down handling, both nullable so either can
 * be absent, and a yard count that defaults to zero.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyTeamConfig
    {
        [DataMember(Name = "spotFoulConfig")]
        public PenaltySpotFoulConfig? SpotFoulConfig { get; set; }

        [DataMember(Name = "downConfig")]
        public PenaltyDownConfig? DownConfig { get; set; }

        [DataMember(Name = "yards")]
        public int Yards { get; set; }
    }
}
