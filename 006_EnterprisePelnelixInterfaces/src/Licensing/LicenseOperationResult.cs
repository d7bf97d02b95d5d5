using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    ///   Represents operation result and code.
    /// </summary>
    [Serializable]
    public struct LicenseOperationResult
    {
        /// <summary>
        /// Success result.
        /// </summary>
        public static readonly LicenseOperationResult Success = new LicenseOperationResult(LicenseOperationStatus.OperationSuccess, LicenseOperationStatusCode.Success);

        /// <summary>
        /// Operation status.
        /// </summary>
        public LicenseOperationStatus Status;

        /// <summary>
        /// Operation status code.
        /// </summary>
        public LicenseOperationStatusCode StatusCode;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseOperationResult"/> struct.
        /// </summary>
        /// <param name="status">Operation status.</param>
        /// <param name="statusCode">Operation status code.</param>
        public LicenseOperationResult(LicenseOperationStatus status, LicenseOperationStatusCode statusCode)
        {
            // default(LicenseOperationResult) has Status OperationFail and StatusCode Success,
            // because both enums put those names at zero. Building with this constructor avoids
            // that mixed pair.
            Status = status;
            StatusCode = statusCode;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Example: Success prints "Status: OperationSuccess, StatusCode: Success".
            return string.Format("Status: {0}, StatusCode: {1}", Status, StatusCode);
        }
    }
}
