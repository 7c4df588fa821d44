/*
 * Describes one team: its ids, names and codes, its staff, its advantage value, and its
 * competition and conference records, which the translator sets to TeamRecord.Zero when the source
 * has none.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    using DomainModels = Domain.Events.Setup.Models;

    public class Team
    {
        public int DwhTeamId { get; set; }

        public string ExternalId { get; set; }

        public string Name { get; set; }

        public string ShortName { get; set; }

        public string ShortTeamCode { get; set; }

        public string LongTeamCode { get; set; }

        public Staff[] Staff { get; set; }

        public Domain.Events.TeamAdvantage TeamAdvantage { get; set; }

        public TeamRecord CompetitionRecord { get; set; }

        public TeamRecord ConferenceRecord { get; set; }
    }
}
