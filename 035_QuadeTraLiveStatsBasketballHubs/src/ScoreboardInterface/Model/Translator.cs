/*
 * Maps each of two scoreboard interface types to the same value and throws for any other, so
 * callers get an identity mapping that rejects all other values.
 */
using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    public static class Translator
    {
        public static ScoreboardInterfaceType Translate(ScoreboardInterfaceType type)
        {
            switch (type)
            {
                case ScoreboardInterfaceType.ZalviMexUsb:
                    return ScoreboardInterfaceType.ZalviMexUsb;

                case ScoreboardInterfaceType.ZalviMexNetwork:
                    return ScoreboardInterfaceType.ZalviMexNetwork;

                // Any other value, including a number cast to the enum that names no member,
                // throws ArgumentOutOfRangeException carrying the value it was given.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}
