/*
 * Enumerations for the scoreboard interface: connection state, device type, installation status
 * and clock source. All use bare EnumMember, so they serialize by member name, and their values
 * run from 0 in declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    [DataContract]
    public enum ConnectionStatus
    {
        [EnumMember]
        Disconnected,

        [EnumMember]
        Connecting,

        [EnumMember]
        Connected
    }

    [DataContract]
    public enum ScoreboardInterfaceType
    {
        [EnumMember]
        ZalviMexNetwork,

        [EnumMember]
        ZalviMexCloud,

        [EnumMember]
        ZalviMexUsb
    }

    /// <summary>
    /// Installed, NotInstalled, NotRunning and Running are four separate members, so one value
    /// can't state both installed and running.
    /// </summary>
    [DataContract]
    public enum ScoreConnectInstallationStatus
    {
        [EnumMember]
        Installed,

        [EnumMember]
        NotInstalled,

        [EnumMember]
        NotRunning,

        [EnumMember]
        Running
    } 

    [DataContract]
    public enum ClockType
    {
        [EnumMember]
        Manual,

        [EnumMember]
        Local,

        [EnumMember]
        Cloud
    }
}
