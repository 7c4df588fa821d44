using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A team's suggested players, kept per team by game setup and handed on as one object; no
    /// caller reads into it, so it carries no members of its own.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class PlayerSuggestions
    {
    }
}
