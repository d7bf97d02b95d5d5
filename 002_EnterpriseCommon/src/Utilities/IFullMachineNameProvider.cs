namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Gives the fully qualified domain name of this machine.
    /// </summary>
    public interface IFullMachineNameProvider
    {
        string GetFullMachineName();
    }
}
