/*
 * Builds the test frames: 150 spaces with fields written at fixed offsets, plus a newline, giving
 * 151 characters.
 */
namespace Devices.Tests;

/// <summary>A 151-character scoreboard frame of the fixed-position (SBData) format.</summary>
internal static class Frames
{
    public static string Basketball(string clock = "1234", char clockMode = ':', char clockStatus = 'R', char shotClockStatus = ' ')
    {
        var frame = new string(' ', 150).ToCharArray();
        // Overwrites characters starting at the given offset. A value that runs past the array end
        // throws.
        void Put(int at, string value) => value.CopyTo(0, frame, at, value.Length);
        Put(0, "03");
        Put(2, clock);
        Put(10, "045");
        Put(13, "038");
        Put(29, "3");
        frame[116] = clockStatus;
        frame[117] = clockMode;
        frame[118] = shotClockStatus;
        return new string(frame) + "\n";
    }
}
