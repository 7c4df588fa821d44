/*
 * Classifies received scoreboard data as absent, incorrect or usable.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public enum ScoreBoardDataType
    {
        NoData,
        IncorrectData,
        DataOk
    }
}
