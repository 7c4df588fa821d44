/*
 * Event that carries updated game details for the game setup.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class GameDetailsUpdatedEvent : VolleyballEvent
{
    [DataMember(Name = "gameDetails")] public GameDetails GameDetails { get; set; }

    /// <summary>
    /// Creates an empty GameDetails, so an event built without arguments never has a null payload.
    /// </summary>
    public GameDetailsUpdatedEvent()
    {
        GameDetails = new GameDetails();
    }

    public GameDetailsUpdatedEvent(GameDetails gameDetails)
    {
        GameDetails = gameDetails;
    }
}
