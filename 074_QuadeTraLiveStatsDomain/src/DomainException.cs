using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Domain;

/// <summary>
/// Exception for domain rule violations that carries a numeric code, an error kind and the fixture
/// id of the current thread's command context.
/// </summary>
public sealed class DomainException : Exception
{
    public string FixtureId { get; }
    public int Code { get; }
    public ErrorKind ErrorKind { get; }
    
    public DomainException(string message)
        : this(0, message)
    {
    }

    public DomainException(int code, string message, ErrorKind errorKind = ErrorKind.Unclassified)
        : base(message)
    {
        Code = code;
        ErrorKind = errorKind;
        // Outside an initialized CommandExecutionContext on this thread, this is null.
        FixtureId = CommandExecutionContext.Current.FixtureId;
    }
}
