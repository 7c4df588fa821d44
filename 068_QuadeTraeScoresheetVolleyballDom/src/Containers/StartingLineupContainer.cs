/*
 * Holds both teams' starting lineups as lists of player court positions and compares by value
 * through the Equatable base.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class StartingLineupContainer : Equatable
    {
        [DataMember(Name = "teamOneLineup")]
        public List<PlayerCourtPosition> TeamOneLineup { get; set; }

        [DataMember(Name = "teamTwoLineup")]
        public List<PlayerCourtPosition> TeamTwoLineup { get; set; }

        /// <summary>
        /// Starts with two empty lists so callers can add positions without a null check.
        /// </summary>
        public StartingLineupContainer()
        {
            this.TeamOneLineup = new List<PlayerCourtPosition>();
            this.TeamTwoLineup = new List<PlayerCourtPosition>();
        }

        public StartingLineupContainer(
            List<PlayerCourtPosition> teamOneLineup,
            List<PlayerCourtPosition> teamTwoLineup)
        {
            this.TeamOneLineup = teamOneLineup;
            this.TeamTwoLineup = teamTwoLineup;
        }

        /// <summary>
        /// Yields each list as a single component rather than its elements. Whether two lineups
        /// with equal contents compare equal therefore depends on how the Equatable base compares
        /// these list objects.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.TeamOneLineup;
            yield return this.TeamTwoLineup;
        }
    }
}
