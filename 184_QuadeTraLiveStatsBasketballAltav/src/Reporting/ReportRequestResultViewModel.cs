/*
 * Creates report request results through two factories, one for success and one for a caught
 * exception.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    [DataContract]
    public class ReportRequestResultViewModel : ResultViewModelBase
    {
        public static ReportRequestResultViewModel Success()
        {
            return new ReportRequestResultViewModel {WasSuccessful = true};
        }

        public static ReportRequestResultViewModel Failure(Exception e)
        {
            // Only Message is kept, so the stack trace and inner exceptions are dropped, and a
            // null e throws.
            return new ReportRequestResultViewModel {ExceptionMessage = e.Message};
        }
    }
}
