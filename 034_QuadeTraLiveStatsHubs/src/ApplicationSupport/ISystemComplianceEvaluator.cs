/*
 * Declares one evaluation from system information to a compliance result, plus a three-level scale
 * whose default value is Compliant.
 */
using QuadeTra.LiveStats.Configuration.System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

public interface ISystemComplianceEvaluator
{
    SystemCompliance EvaluateSystemCompliance(SystemInformation sysInfo);
}

[DataContract]
public enum ComplianceLevel
{
    [EnumMember]
    Compliant,
    [EnumMember]
    BelowRecommended,
    [EnumMember]
    BelowMinimal
}
