namespace QuadeTra.LiveStats.Core.Attributes
{
    /// <summary>
    /// The fixture statuses a handler can be limited to with <see cref="ValidateFixtureStatusAttribute"/>.
    /// </summary>
    public enum AllowedStatus
    {
        InProgress,
        SecondHalf,
        ExtraFirst,
        ExtraSecond,
        InPenaltyShootout
    }
}
