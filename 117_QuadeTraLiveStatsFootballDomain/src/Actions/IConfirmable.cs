namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// An action that is recorded first and confirmed later.
    /// </summary>
    internal interface IConfirmable
    {
        bool IsConfirmed { get; set; }
    }
}
