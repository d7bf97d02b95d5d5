/*
 * Builds an IAuditDataHolder; the acting user login is marked Optional, so C# callers may omit it.
 */
using System.Runtime.InteropServices;

using Enterprise.Configuration;

namespace Common.Configuration
{
    public interface IAuditDataProvider
    {
        IAuditDataHolder GetAuditData([Optional] string actingUserLogin);
    }
}
