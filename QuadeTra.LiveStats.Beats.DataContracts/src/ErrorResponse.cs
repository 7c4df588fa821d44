namespace QuadeTra.LiveStats.Beats.DataContracts
{
    /// <summary>
    /// The body of a failed Beats API request.
    /// </summary>
    public class ErrorResponse
    {
        public ErrorData Error { get; set; }
    }
}
