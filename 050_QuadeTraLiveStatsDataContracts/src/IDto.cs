namespace QuadeTra.LiveStats.DataContracts
{
    /// <summary>
    /// Marks a contract that travels as one message (commands, results, envelopes).
    /// </summary>
    public interface IDto
    {
    }
}
