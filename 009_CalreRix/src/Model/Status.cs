namespace CalreRix.Model
{
    // StatusType is built once, in StatusType.cs (the values the library reports).

    /// <summary>
    /// A status kind paired with an optional message. When the single-argument constructor is used,
    /// Message stays null.
    /// </summary>
    public class Status
    {
        public StatusType Type { get; set; }
        public string Message { get; set; }
	
	    public Status(StatusType type)
        {
            Type = type;
        }

        public Status(StatusType type, string message)
        {
            Type = type;
            Message = message;
        }
    }

}
