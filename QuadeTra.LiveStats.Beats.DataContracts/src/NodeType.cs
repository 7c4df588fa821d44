namespace QuadeTra.LiveStats.Beats.DataContracts
{
    /// <summary>
    /// The kind of node a heartbeat comes from; sent by name.
    /// </summary>
    public enum NodeType
    {
        Vanilla
    }
}
