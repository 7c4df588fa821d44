namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// An action that can lead to another one, for example a booking to a free kick.
    /// </summary>
    internal interface ICause
    {
        int Id { get; }

        IEffect EffectedAction { get; set; }
    }
}
