// Plain stand-in of the ably.io package (IO.Ably): message, error and publish result.
using System;
using System.Net;

namespace IO.Ably
{
    public class Message
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string ClientId { get; set; }
        public string ConnectionId { get; set; }
        public object Data { get; set; }
        public string Encoding { get; set; }
        public Types.MessageExtras Extras { get; set; }
        public DateTimeOffset? Timestamp { get; set; }
    }

    public class ErrorInfo
    {
        public ErrorInfo()
        {
        }

        public ErrorInfo(string message, int code, HttpStatusCode? statusCode = null, Exception innerException = null)
        {
            Message = message;
            Code = code;
            StatusCode = statusCode;
            InnerException = innerException;
        }

        public string Message { get; set; }
        public int Code { get; set; }
        public HttpStatusCode? StatusCode { get; set; }
        public Exception InnerException { get; set; }

        /// <summary>Server-side failures (500 to 504) are worth another try.</summary>
        public bool IsRetryableStatusCode()
        {
            return StatusCode.HasValue && (int)StatusCode.Value >= 500 && (int)StatusCode.Value <= 504;
        }

        public override string ToString() => $"[ErrorInfo Code={Code} StatusCode={StatusCode}] {Message}";
    }

    public class Result
    {
        protected Result(ErrorInfo error)
        {
            Error = error;
        }

        public ErrorInfo Error { get; }
        public bool IsSuccess => Error == null;
        public bool IsFailure => !IsSuccess;

        public static Result Ok() => new Result(null);

        public static Result Fail(ErrorInfo error) => new Result(error ?? new ErrorInfo("Unknown error", 50000));

        public Result IfFailure(Action<ErrorInfo> action)
        {
            if (IsFailure)
            {
                action(Error);
            }

            return this;
        }
    }
}

namespace IO.Ably.Types
{
    /// <summary>The extras object of a message (headers and the like), kept as JSON.</summary>
    public class MessageExtras
    {
        public MessageExtras(Newtonsoft.Json.Linq.JToken data)
        {
            Data = data;
        }

        public Newtonsoft.Json.Linq.JToken Data { get; }

        public Newtonsoft.Json.Linq.JToken ToJson() => Data;
    }
}
