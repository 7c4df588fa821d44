using System;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    /// <summary>
    /// Logs every unhandled exception; unless the runtime is terminating, the error is also shown
    /// in a window from the program's error window factory.
    /// </summary>
    public static class GlobalExceptionHandler<TErrorWindowFactory>
        where TErrorWindowFactory : ErrorWindowFactoryBase, new()
    {
        public static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs args)
        {
            HandleException((Exception)args.ExceptionObject, args.IsTerminating);
        }

        public static void HandleException(Exception exception, bool isTerminating)
        {
            LoggerManager.GetLogger<TErrorWindowFactory>().Error(exception, "Unhandled exception.");

            if (isTerminating)
            {
                return;
            }

            var errorDetails = $"Error details: {Environment.NewLine}{exception.Message}";
            new TErrorWindowFactory()
                .CreateStartupErrorWindow("Unhandled exception. Please check the configuration and try again or ask support for help.", errorDetails)
                .ShowDialog();
        }
    }
}
