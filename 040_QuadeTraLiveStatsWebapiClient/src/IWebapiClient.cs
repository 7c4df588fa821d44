namespace QuadeTra.LiveStats.Webapi.Client;

/// <summary>
/// What the REST clients use: a builder for each call's address and flags, and the client that
/// sends it.
/// </summary>
public interface IWebapiClient
{
    IRichHttpClient RichHttpClient { get; }

    CommandBuilder CommandBuilder { get; }
}
