/*
 * Checks live stream health by probing TCP ports on the base URI's host. GetLiveStreamStatus tries
 * each port in order through IsPortAvailable. That method opens a socket with short timeouts,
 * sends a minimal POST /check request and parses the first JSON object in the reply as a
 * HealthCheck. A port counts as available only when every value in the first health check property
 * is Pass. Any exception marks the port unavailable instead of escaping to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Instrumentation;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients;

public sealed class LiveStreamHealthCheckClient : ILiveStreamHealthCheckClient
{
    /// <summary>
    /// Only the host is kept, and the scheme, port and path of baseUri are ignored; with this
    /// constructor the ports stay at the defaults, 80 and 5522.
    /// </summary>
    public LiveStreamHealthCheckClient(Uri baseUri)
    {
        _host = baseUri.Host;
    }
    
    public LiveStreamHealthCheckClient(Uri baseUri, int[] ports)
    {
        _host = baseUri.Host;
        _ports = ports;
    }
    
    public LiveStreamStatus GetLiveStreamStatus()
    {
        using var _ = Instrument.BeginTiming(_metricNameGenerator.ReflectedName(null, nameof(GetLiveStreamStatus)));

        var status = new LiveStreamStatus();
        var failedPorts = new List<int>();
        
        foreach (var port in _ports)
        {
            var isPortAvailable = IsPortAvailable(port);
            // The ??= keeps the first passing port. With ports 80 and 5522, if 80 fails and 5522
            // passes, Port becomes 5522 and FailedPorts is [80]. If none pass, Port stays null.
            status.Port ??= isPortAvailable ? port : status.Port;
            if (!isPortAvailable)
            {
                failedPorts.Add(port);
            }
        }
        status.FailedPorts = failedPorts.ToArray();
        
        return status;
    }

    private bool IsPortAvailable(int port)
    {
        bool result = false;
        
        using var mySendSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try
        {
            mySendSocket.NoDelay          = true;
            mySendSocket.SendTimeout    = SendTimeout;
            mySendSocket.ReceiveTimeout = ReceiveTimeout;
            
            mySendSocket.Connect(_host, port);
            
            byte[] buffer = new byte[2048];
            
            string sendData = $"POST /check HTTP/1.1 Host: localhost:{port} Connection: keep-alive\n\n";
            var dataToSend  = Encoding.ASCII.GetBytes(sendData);

            mySendSocket.Send(dataToSend);
            
            int nBytes  = mySendSocket.Receive(buffer);
            var dataRcv = Encoding.ASCII.GetString(buffer, 0, nBytes);
            
            // A greedy match from the first '{' to the last '}', across line breaks, skips the
            // HTTP status line and headers; only the bytes returned by this one Receive call, at
            // most 2048, are searched.
            Regex textRegex = new Regex("(\\{.*})", RegexOptions.Singleline);
            var match       = textRegex.Match(dataRcv);
            if (match.Success)
            {
                var healthCheck = JsonConvert.DeserializeObject<HealthCheck>(match.Value);
                result = healthCheck.HealthCheckProperties[0].Values
                                    .All(value => value == HealthCheckState.Pass);
            }
        }
        catch (Exception)
        {
            // If health checks fail we don't want to fail the upload
        }
        finally
        {
            // Always make sure sockets are closed
            try
            {
                // Shutdown can throw on a socket that never connected, so it is guarded on its own
                // to let Close still run.
                mySendSocket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
                // Don't want exception if shutdown doesn't work
            }
            mySendSocket.Close();
        }

        return result;
    }
    
    private readonly string _host;
    private readonly int[] _ports = { 80, 5522 };

    private const int SendTimeout = 1000; // msec

    private const int ReceiveTimeout = 5000; // msec

    private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<LiveStreamHealthCheckClient>("-");
}
