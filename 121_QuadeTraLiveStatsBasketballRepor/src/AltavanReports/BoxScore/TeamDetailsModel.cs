using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.ReportingService.AltavanReports.BoxScore;

/// <summary>
/// A team on the ALTAVAN box score: its name, court advantage and win-loss record, which the
/// model moves on by this game once the game is completed.
/// </summary>
public sealed class TeamDetailsModel
{
    public string Name { get; }

    public string Code { get; }

    public TeamAdvantageDto Advantage { get; }

    public int Wins { get; private set; }

    public int Losses { get; private set; }

    public int ConferenceWins { get; private set; }

    public int ConferenceLosses { get; private set; }

    public TeamDetailsModel(TeamGeneralInfoDtoV2 details)
    {
        Name = details?.Name;
        Code = details?.ShortCode;
        Advantage = details?.TeamAdvantage ?? TeamAdvantageDto.Unknown;
        Wins = details?.CompetitionWins ?? 0;
        Losses = details?.CompetitionLosses ?? 0;
        ConferenceWins = details?.ConferenceWins ?? 0;
        ConferenceLosses = details?.ConferenceLosses ?? 0;
    }

    public void ApplyWin(bool isConferenceGame)
    {
        Wins++;
        if (isConferenceGame)
        {
            ConferenceWins++;
        }
    }

    public void ApplyLoss(bool isConferenceGame)
    {
        Losses++;
        if (isConferenceGame)
        {
            ConferenceLosses++;
        }
    }
}
