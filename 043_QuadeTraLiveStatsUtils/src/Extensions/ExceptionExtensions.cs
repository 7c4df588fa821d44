using System;
using System.Text;

namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    ///     Utils extensions for exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        ///     Extracts the message and stack trace of an exception, and all sub-exceptions recursively
        /// </summary>
        /// <param name="ex">The exception whose details should be returned</param>
        /// <param name="stringBuilder">Optional string builder instance to build result in.</param>
        /// <returns>The message and stack trace of <paramref name="ex" /></returns>
        public static string PrettyPrint(this Exception ex, StringBuilder stringBuilder = null)
        {
            // Passing the builder recurses into the same buffer; the returned string holds
            // everything already in it, not only this exception.
            var sb = stringBuilder ?? new StringBuilder();

            sb.AppendLine("Type:" + ex.GetType().FullName);
            sb.AppendLine("Message: " + ex.Message);
            sb.AppendLine("Stack Trace:");
            // StackTrace is null for an exception that was never thrown, which adds an empty line.
            sb.AppendLine(ex.StackTrace);

            // Walks only the InnerException chain; the other inner exceptions of an
            // AggregateException are not printed.
            if (ex.InnerException != null)
            {
                sb.AppendLine();
                sb.AppendLine("--Inner Exception--");
                PrettyPrint(ex.InnerException, sb);
            }

            return sb.ToString();
        }
    }
}
