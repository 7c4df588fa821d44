namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// A set piece whose taking (time and ball landing location) is recorded after it is awarded.
    /// </summary>
    internal interface ITakeable
    {
        TakenDetails TakenDetails { get; set; }
    }
}
