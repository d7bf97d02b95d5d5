namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Turns paths relative to a base folder into full paths.
    /// </summary>
    public interface IPathResolver
    {
        string Resolve(string relativePath);

        /// <summary>
        /// The base folder itself.
        /// </summary>
        string GetInitialPath();
    }
}
