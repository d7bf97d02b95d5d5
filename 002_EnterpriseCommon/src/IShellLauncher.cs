namespace Enterprise.Common
{
    /// <summary>
    /// Opens a file or URI with the program the system has for it.
    /// </summary>
    public interface IShellLauncher
    {
        void Launch(string target);
    }
}
