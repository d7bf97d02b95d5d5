using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Enterprise.Common.ActiveDirectory
{
    /// <summary>
    /// Adds the Active Directory path to the errors of calls to the directory.
    /// </summary>
    public static class ActiveDirectoryExceptionHandler
    {
        /// <summary>
        /// HRESULTs of COMException that Active Directory calls raise for a path.
        /// </summary>
        private static readonly int[] KnownActiveDirectoryErrorCodes =
        {
            // ERROR_DS_NO_ATTRIBUTE_OR_VALUE: the attribute or value does not exist.
            unchecked((int)0x8007200A),
            // ERROR_DS_SERVER_DOWN: the server is not operational.
            unchecked((int)0x8007203A),
            // E_ADS_BAD_PATHNAME: an invalid directory path name was passed.
            unchecked((int)0x80005000),
            // ERROR_NO_SUCH_DOMAIN: the domain does not exist or could not be contacted.
            unchecked((int)0x8007054B),
        };

        /// <summary>
        /// Runs the action. A known COMException of Active Directory is thrown again as a
        /// COMException with the same error code and the path added to the message; other
        /// exceptions pass unchanged.
        /// </summary>
        /// <param name="action">The call to the directory.</param>
        /// <param name="path">The path the call works on.</param>
        public static T ExecuteExtendingKnownActiveDirectoryComExceptions<T>(Func<T> action, string path)
        {
            try
            {
                return action();
            }
            catch (COMException exception) when (KnownActiveDirectoryErrorCodes.Contains(exception.ErrorCode))
            {
                throw new COMException(exception.Message + " Active Directory path: " + path, exception.ErrorCode);
            }
        }
    }
}
