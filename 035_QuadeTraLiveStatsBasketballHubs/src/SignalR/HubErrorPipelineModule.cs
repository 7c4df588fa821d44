/*
 * SignalR pipeline module that logs each exception thrown by an incoming hub method call, naming
 * the call as Hub.Method and listing its arguments. Each argument is turned into text separately:
 * null is shown as null and long values are cut short. This caps how much text any single argument
 * adds to the log.
 */
using System.Text;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR.Hubs;

namespace QuadeTra.LiveStats.Basketball.Hubs.SignalR
{
  public class HubErrorPipelineModule : HubPipelineModule
  {
    /// <summary>
    /// This is a per-argument cap. For example, a 250-character value is logged as its first 100
    /// characters followed by &lt;..&gt;.
    /// </summary>
    private const int MaxParameterValueLength = 100;

    private static readonly ILogger _logger = LoggerManager.GetLogger<HubErrorPipelineModule>();

    protected override void OnIncomingError(ExceptionContext exceptionContext, IHubIncomingInvokerContext invokerContext)
    {
      var descriptor = invokerContext.MethodDescriptor;
      var methodName = $"{descriptor.Hub.Name}.{descriptor.Name}";
      var parameters = JoinArguments(invokerContext);

      _logger.Error(exceptionContext.Error, "Failed to call {0}({1}):", methodName, parameters);
    }

    private static string JoinArguments(IHubIncomingInvokerContext invokerContext)
    {
      // A null or empty argument list produces an empty string, so the log reads Hub.Method().
      if (invokerContext.Args == null || invokerContext.Args.Count == 0)
        return string.Empty;

      var builder = new StringBuilder();

      for (int i = 0; i < invokerContext.Args.Count; i++)
      {
        var arg = invokerContext.Args[i];

        var argValue = arg == null ? "null" : arg.ToString();
        
        // Truncate arg string
        if (argValue.Length > MaxParameterValueLength)
        {
          builder.Append(argValue.Substring(0, MaxParameterValueLength));
          builder.Append("<..>");
        }
        else
        {
          builder.Append(argValue);
        }

        // The separator goes between arguments only, never after the last one.
        if (i != invokerContext.Args.Count - 1)
        {
          builder.Append(", ");
        }
      }

      return builder.ToString();
    }
  }
}
