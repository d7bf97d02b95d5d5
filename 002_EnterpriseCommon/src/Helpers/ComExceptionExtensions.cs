/*
 * Adds an extension method that classifies a COMException as an SQL failure when its ErrorCode
 * equals one of two fixed HRESULT values.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace Enterprise.Common.Helpers
{
    public static class ComExceptionExtensions
    {
        /// <summary>
        /// The HRESULTs are written as unsigned hex, so unchecked casts turn them into the negative
        /// ints that ErrorCode returns.
        /// </summary>
        private static readonly int[] SqlErrorCodes = {
                                                          unchecked((int)0x80131904),
                                                          unchecked((int)0x80004005)};
        
        public static bool IsSqlException(this COMException comException)
        {
            // Any other ErrorCode, including S_OK, yields false.
            return SqlErrorCodes.Contains(comException.ErrorCode);
        }
    }
}
