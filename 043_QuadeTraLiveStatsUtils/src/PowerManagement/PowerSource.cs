namespace QuadeTra.LiveStats.Utils.PowerManagement
{
    //
    // Summary:
    //     Indicates whether a computer is running on AC power or a battery.
    public enum PowerSource
    {
        //
        // Summary:
        //     Unknown power source.
        Unknown = 0,
        //
        // Summary:
        //     AC power.
        Ac = 1,
        //
        // Summary:
        //     Battery power.
        Battery = 2
    }
}
