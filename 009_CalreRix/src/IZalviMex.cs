/*
 * Public contract of the library's main client, which is disposable. It exposes settable reactive
 * subjects for data strings, errors, Status values, packet counts and latency. It also offers
 * async initialization, receiving, sending for a SportType, and disconnecting, plus read-only role
 * flags and settable lists of valid bots and device ids.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using CalreRix.Configuration;
using CalreRix.Model;

namespace CalreRix
{
    public interface IZalviMex : IDisposable
    {
        string LibraryId { get; }
        SBData SBData { get; set; }
        double LatencyThreshold { get; set; }
        ISubject<string> OnData { get; set; }
        ISubject<string> OnError { get; set; }
        ISubject<Status> OnStatus { get; set; }
        ISubject<int> OnPacketsChanged { get; set; }
        ISubject<double> OnHasLatency { get; set; }
        IEnumerable<string> ValidBots { get; set; }
        IEnumerable<string> ValidDeviceIds { get; set; }

        bool GetIsAdmin { get; }
        bool GetIsLocal { get; }
        bool GetIsSuperUser { get; }
        void Disconnect();
        System.Threading.Tasks.Task<bool> InitializeLibrary();
        void ReceiveData();
        void SendData(SportType sport);
    }
}
