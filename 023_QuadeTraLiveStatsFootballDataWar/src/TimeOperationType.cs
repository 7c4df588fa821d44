namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream
{
    /// <summary>
    /// Which of an action message's inserted, edited or deleted stamps is set.
    /// </summary>
    internal enum TimeOperationType
    {
        Insert,
        Edit,
        Delete
    }
}
