namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// An action that can be put on hold until more input arrives.
    /// </summary>
    internal interface IHoldable
    {
        bool IsOnHold { get; set; }
    }
}
