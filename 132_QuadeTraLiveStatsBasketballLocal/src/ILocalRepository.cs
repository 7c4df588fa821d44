namespace QuadeTra.LiveStats.Basketball.LocalStorage
{
    /// <summary>
    /// The local store as a whole; the registrations resolve it for the machine id.
    /// </summary>
    public interface ILocalRepository
    {
        string GetMachineId();
    }
}
