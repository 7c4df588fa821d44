namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A number of yards moved toward the end zone of TowardEndZone (the team whose goal line the
    /// ball moves to), as YardLineExtensions.AddYards applies it.
    /// </summary>
    public class YardDifference
    {
        public int Yards { get; }

        public TeamId TowardEndZone { get; }

        public YardDifference(int yards, TeamId towardEndZone)
        {
            Yards = yards;
            TowardEndZone = towardEndZone;
        }
    }
}
