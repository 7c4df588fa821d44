/*
 * Exception carrying no message or inner exception; only its type tells it apart.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Exceptions;

public class GameNotFinishedException : Exception
{
    public GameNotFinishedException()
    {
    }
}
