using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.StartList;

/// <summary>
/// A start-list row: the player from the game setup with age and height worked out and the
/// competition statistics from the pre-game setup data (none when the player is not found there).
/// </summary>
public class PlayerModel
{
    private readonly PlayerInfoDtoV2 _player;

    public string ShirtNumber => _player.ShirtNumber;

    public bool IsCaptain => _player.IsCaptain;

    public string PlayingPosition => _player.Position;

    public decimal HeightInMeters { get; }

    public int? AgeInYears { get; }

    public Statistics Stats { get; }

    public PlayerModel(PlayerInfoDtoV2 player, LiveStats.Basketball.LocalStorage.Models.V2.Statistics? playerStatistics)
    {
        _player = player;
        Stats = new Statistics(playerStatistics);

        // For example 198 (centimetres) gives 1.98.
        var heightInCentimeters = UnitsConverter.GetHeightInCentimeters(player.Height);
        HeightInMeters = heightInCentimeters.HasValue ? (decimal)heightInCentimeters.Value / 100 : decimal.Zero;

        if (DateTime.TryParse(player.Dob, out var birthDate) && birthDate <= DateTime.UtcNow)
        {
            var today = DateTime.UtcNow;
            var age = today.Year - birthDate.Year;
            // One year less while this year's birthday is still ahead.
            if (birthDate.Month > today.Month || (birthDate.Month == today.Month && birthDate.Day > today.Day))
            {
                age--;
            }

            AgeInYears = age;
        }
    }

    public string GetName(NamesFormat namesFormat) => $"{_player.GetFirstName(namesFormat)} {_player.GetLastName(namesFormat)}".Trim();
}
