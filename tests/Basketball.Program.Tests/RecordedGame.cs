namespace Basketball.Program.Tests;

public sealed class RecordedGame
{
}
