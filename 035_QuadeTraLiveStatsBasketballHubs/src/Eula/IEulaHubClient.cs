namespace QuadeTra.LiveStats.Basketball.Hubs.Eula
{
    /// <summary>
    /// Client side of the EULA hub; the hub only answers calls and pushes nothing to its clients.
    /// </summary>
    public interface IEulaHubClient
    {
    }
}
