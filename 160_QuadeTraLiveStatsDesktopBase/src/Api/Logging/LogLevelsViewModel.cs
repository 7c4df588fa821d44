/*
 * Carries one flag per log level telling a client whether that level is enabled, for
 * LoggingController to return.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DesktopBase.Api.Logging
{
    /// <summary>
    /// With DataContract, data-contract serializers include only DataMember properties, under the
    /// camel-case names given.
    /// </summary>
    [DataContract]
    public sealed class LogLevelsViewModel
    {
        [DataMember(Name = "isErrorEnabled")]
        public bool IsErrorEnabled { get; set; }
        
        [DataMember(Name = "isWarnEnabled")]
        public bool IsWarnEnabled { get; set; }
        
        [DataMember(Name = "isTraceEnabled")]
        public bool IsTraceEnabled { get; set; }
        
        [DataMember(Name = "isInfoEnabled")]
        public bool IsInfoEnabled { get; set; }

        [DataMember(Name = "isNoticeEnabled")]
        public bool IsNoticeEnabled { get; set; }

        [DataMember(Name = "isDebugEnabled")]
        public bool IsDebugEnabled { get; set; }
    }
}
