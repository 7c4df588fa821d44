/*
 * Holds the scoreboard reader connection values that ScoreboardStateService receives through
 * IOptions. The cloud URL serves the cloud type, and the local URL is the fallback address for
 * every other type. Port, user name, token, delay and channel go into every reader's settings.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model;

public sealed class ScoreboardConfig
{
  public string ZalvimexCloudUrl { get; set; }

  public string ZalvimexLocalUrl { get; set; }

  public int ZalvimexPortNumber { get; set; }

  public int ZalvimexDelay { get; set; }

  public int ZalvimexChannel { get; set; }

  public string ZalvimexUserName { get; set; }

  public string ZalvimexToken { get; set; }

  public ScoreboardConfig(string zalvimexCloudUrl,
                          string zalvimexLocalUrl,
                          int zalvimexPortNumber,
                          int zalvimexDelay,
                          int zalvimexChannel,
                          string zalvimexUserName,
                          string zalvimexToken)
  {
    ZalvimexCloudUrl = zalvimexCloudUrl;
    ZalvimexLocalUrl = zalvimexLocalUrl;
    ZalvimexPortNumber = zalvimexPortNumber;
    ZalvimexDelay = zalvimexDelay;
    ZalvimexChannel = zalvimexChannel;
    ZalvimexUserName = zalvimexUserName;
    ZalvimexToken = zalvimexToken;
  }
}
