using System.Collections.Generic;

namespace Enterprise.Configuration.Subsets.Subsets
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IActiveDirectoryDomainControllerSubset { }
    public interface IRootPaneSubset
    {
        /// <summary>
        /// The names of the servers that the console connects to.
        /// </summary>
        IList<string> Servers { get; set; }
    }
}
