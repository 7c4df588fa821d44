namespace QuadeTra.LiveStats.StatisticianNetwork.DataContracts
{
    /// <summary>
    /// A statistician as the network's login and get calls answer it.
    /// </summary>
    public class StatisticianDetails
    {
        public int UserId { get; set; }

        public string FirstName { get; set; }

        public string SecondName { get; set; }
    }
}
