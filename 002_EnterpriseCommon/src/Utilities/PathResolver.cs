using System.IO;

namespace Enterprise.Common.Utilities
{
    /// <summary>
    /// Turns paths relative to its base folder into full paths; a rooted path stays as it is.
    /// </summary>
    public sealed class PathResolver : IPathResolver
    {
        private readonly string _initialPath;

        public PathResolver(string initialPath)
        {
            Guard.CheckNotNull("initialPath", (object)initialPath);
            _initialPath = initialPath;
        }

        public string Resolve(string relativePath)
        {
            return Path.Combine(_initialPath, relativePath);
        }

        public string GetInitialPath()
        {
            return _initialPath;
        }
    }
}
