/*
 * Holds one player's plus-minus figures: time on and off court, score changes in each state, and
 * plus-minus data for assists, rebounds, steals and turnovers. Identity, shirt number and name
 * come from the wrapped player record. The statistic values are set from outside through their
 * public setters.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.ReportingService.Extensions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportsBase.PlayerPlusMinus;

public class PlayerModel
{
    /// <summary>
    /// The player record is required and kept for the object's lifetime. The id and the formatted
    /// name are both read from it on each access.
    /// </summary>
    private readonly PlayerInfoDtoV2 _playerInfo;

    public long Id => _playerInfo.Id.LiveStatsId;
    public ShirtNumber ShirtNumber { get; }
    
    public TimeSpan TimeOnCourt { get; set; }
    
    public TimeSpan TimeOffCourt { get; set; }
    
    public ScoreChange ScoreChangeWhileOnCourt { get; set; }
    public ScoreChange ScoreChangeWhileOffCourt { get; set; }
    
    public PlusMinusData Assists { get; set; }
    public PlusMinusData Rebounds { get; set; }
    public PlusMinusData Steals { get; set; }
    public PlusMinusData Turnovers { get; set; }

    
    public PlayerModel(PlayerInfoDtoV2 player)
    {
        // Rejects a null player before anything reads from it, so the id and shirt number below
        // never hit a null record.
        Guard.ArgumentNotNull(player, nameof(player));

        _playerInfo = player;

        ShirtNumber = new ShirtNumber(_playerInfo.ShirtNumber);
        // Every score-change and plus-minus container starts as a fresh instance, so callers can
        // update them without null checks. They are not shared between players.
        ScoreChangeWhileOffCourt = new ScoreChange();
        ScoreChangeWhileOnCourt = new ScoreChange();
        Assists = new PlusMinusData();
        Rebounds = new PlusMinusData();
        Steals = new PlusMinusData();
        Turnovers = new PlusMinusData();
    }

    /// <summary>
    /// Passes the chosen name format on to the player record's full-name formatting. Nothing is
    /// cached, so each call formats the name again.
    /// </summary>
    public string GetName(NamesFormat nameFormat) => _playerInfo.FullName(nameFormat);
}
