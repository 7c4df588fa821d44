namespace QuadeTra.LiveStats.Football.Shared.Exceptions
{
    /// <summary>
    /// Kind of a football domain error, which decides how it is shown to the user.
    /// </summary>
    public enum ExceptionType
    {
        Default,
        Validation,
        BadRequest,
        ConfigurationError
    }
}
