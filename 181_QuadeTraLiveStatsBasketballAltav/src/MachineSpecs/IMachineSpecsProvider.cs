/*
 * Declares one method that returns a MachineSpecs value; implementations choose its source.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs
{
    public interface IMachineSpecsProvider
    {
        MachineSpecs GetMachineSpecs();
    }
}
