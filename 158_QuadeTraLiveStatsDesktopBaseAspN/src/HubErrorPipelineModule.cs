/*
 * A SignalR hub pipeline module that logs each error raised by an incoming hub method call. It
 * logs the hub and method name as "Hub.Method" and the call's arguments as one shortened,
 * comma-separated string.
 */
using System.Text;
using Microsoft.AspNet.SignalR.Hubs;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    public class HubErrorPipelineModule : HubPipelineModule
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<HubErrorPipelineModule>();
        /// <summary>
        /// Each argument's text is capped at this many characters before "&lt;..&gt;" is appended.
        /// </summary>
        private const int MaxParameterValueLength = 100;

        protected override void OnIncomingError(ExceptionContext exceptionContext, IHubIncomingInvokerContext invokerContext)
        {
            var methodDescriptor = invokerContext.MethodDescriptor;
            var methodName = $"{methodDescriptor.Hub.Name}.{methodDescriptor.Name}";
            var concatenatedArguments = JoinArguments(invokerContext);
            Logger.Error(exceptionContext.Error, "Failed to call {0}({1}):", methodName, concatenatedArguments);
        }

        private static string JoinArguments(IHubIncomingInvokerContext invokerContext)
        {
            // Null or empty arguments give an empty string, so the log reads "Hub.Method()".
            if (invokerContext.Args == null || invokerContext.Args.Count == 0)
            {
                return string.Empty;
            }

            var stringBuilder = new StringBuilder();

            for (var i = 0; i < invokerContext.Args.Count; i++)
            {
                var arg = invokerContext.Args[i];
                // A null argument is written as the word "null" rather than throwing on ToString.
                var argAsString = arg == null ? "null" : arg.ToString();

                // For example, a 150-character argument is written as its first 100 characters
                // followed by "<..>", while a 100-character argument is written whole.
                if (argAsString.Length > MaxParameterValueLength)
                {
                    stringBuilder.Append(argAsString.Substring(0, MaxParameterValueLength));
                    stringBuilder.Append("<..>");
                }
                else
                {
                    stringBuilder.Append(argAsString);
                }

                // The separator is appended only between arguments, so the text never ends in ",
                // ".
                if (i != invokerContext.Args.Count - 1)
                {
                    stringBuilder.Append(", ");
                }
            }

            return stringBuilder.ToString();
        }
    }
}
