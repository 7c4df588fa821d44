/*
 * Flags enum of game traits, which GameInfoValue.UpdateGameDetails combines with bitwise OR.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo.Models
{
    [Flags]
    public enum GameType
    {

        None = 0,
        ConferenceGame = 1,
        NightGame = 1 << 2,
        NeutralVenue = (1 << 3) | (1 << 1)
    }
}
