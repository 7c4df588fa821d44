namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;

/// <summary>
/// Marks a process manager; the hosts register every type of this assembly that carries it.
/// </summary>
public interface IProcessManager
{
}
