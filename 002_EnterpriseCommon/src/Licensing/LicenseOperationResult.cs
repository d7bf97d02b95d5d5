/*
 * Packs a license operation's broad status together with a detailed status code into one
 * immutable, serializable value. Success is a shared instance in which both parts are set to
 * OperationSuccess. ToString prints both parts, which is useful for logging.
 */
using System;

namespace Enterprise.Common.Licensing
{
    /// <summary>
    /// Represents a result of an operation with license key: add, purchase, update or some other.
    /// </summary>
    [Serializable]
    public struct LicenseOperationResult
    {
        private readonly LicenseOperationStatus _status;
        private readonly LicenseOperationStatusCode _statusCode;

        public LicenseOperationResult(LicenseOperationStatus status, LicenseOperationStatusCode statusCode)
        {
            _status = status;
            _statusCode = statusCode;
        }

        public LicenseOperationStatus Status
        {
            get { return _status; }
        }

        public LicenseOperationStatusCode StatusCode
        {
            get { return _statusCode; }
        }

        public override string ToString()
        {
            return string.Format("Status: {0}, StatusCode: {1}", Status, StatusCode);
        }

        /// <summary>
        /// Both fields use OperationSuccess, so a result counts as success only when it equals this
        /// status and this code together.
        /// </summary>
        public static readonly LicenseOperationResult Success 
            = new LicenseOperationResult(LicenseOperationStatus.OperationSuccess, LicenseOperationStatusCode.OperationSuccess);
    }
}
