using System;
using Enterprise.Common;

namespace Enterprise.Configuration.Subsets.Miscellaneous
{
    // Interfaces that the SubsetDescriptionProvider catalogue names or its subsets use. Members are
    // declared when code in the build uses them.
    public interface IProxySettings
    {
        string ProxyAddress { get; set; }
        int ProxyPort { get; set; }
        bool UseProxyAuthentification { get; set; }
        bool BypassProxyForLocalAdresses { get; set; }
    }

    public interface IProxyAuthenticationLoginSubset
    {
        string Value { get; set; }
    }

    /// <summary>
    /// Holds a password, so it is treated as sensitive.
    /// </summary>
    [SensitiveInformation]
    public interface IProxyAuthenticationPasswordSubset
    {
        string Value { get; set; }
    }

    public interface IDebuggingSettings
    {
        Guid LogFilesRotationHandlerGuid { get; set; }
    }

    public interface IProductFolders { }
}
