/*
 * Carries the game's Ruleset and a LeagueRuleset together in one event, under the wire names
 * "ruleset" and "leagueRuleset".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RulesetUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "ruleset")]
        public Ruleset Ruleset { get; set; }

        [DataMember(Name = "leagueRuleset")]
        public LeagueRuleset LeagueRuleset { get; set; }

        public RulesetUpdatedEvent()
        {
            // Only Ruleset gets a default instance; LeagueRuleset stays null after this
            // constructor until a caller sets it.
            Ruleset = new Ruleset();
        }

        /// <summary>
        /// Both values are stored as given; passing null for either leaves that property null.
        /// </summary>
        public RulesetUpdatedEvent(Ruleset ruleset, LeagueRuleset leagueRuleset)
        {
            Ruleset = ruleset;
            LeagueRuleset = leagueRuleset;
        }
    }
}
