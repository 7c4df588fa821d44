namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// Why play is held up, as the clients show it: the domain's delay reasons and interrupt
    /// reasons in one list, and None when nothing holds play up.
    /// </summary>
    public enum GameDelayReason
    {
        None,
        PreviousGame,
        TeamLate,
        Early,
        Equipment,
        Venue,
        Weather,
        Spectator,
        Medical,
        OfficialsLate,
        Violence,
        DrinksBreak
    }
}
