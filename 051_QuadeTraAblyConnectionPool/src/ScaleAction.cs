namespace QuadeTra.Ably.ConnectionPool
{
    /// <summary>
    /// Reports the action taken when deciding to scale
    /// </summary>
    internal enum ScaleAction
    {
        /// <summary>
        /// No scaling performed
        /// </summary>
        None,
        /// <summary>
        /// The number of channels was increased
        /// </summary>
        Up,
        /// <summary>
        /// The number of channels was decreased
        /// </summary>
        Down
    }
}
