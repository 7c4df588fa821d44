namespace QuadeTra.LiveStats.StatisticianNetwork.DataContracts
{
    /// <summary>
    /// The body of the network's register call.
    /// </summary>
    public class RegisterStatisticianRequestData
    {
        public string Email { get; set; }

        public string FirstName { get; set; }

        public string SecondName { get; set; }

        public string Password { get; set; }

        public string RetypedPassword { get; set; }
    }
}
