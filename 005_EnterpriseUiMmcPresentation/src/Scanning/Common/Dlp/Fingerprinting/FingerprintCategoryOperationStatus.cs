namespace Enterprise.Scanning.Common.Dlp.Fingerprinting
{
    /// <summary>
    /// The DLP server's result of an operation on one document of a fingerprint category. Success is 0: the console
    /// counts any other value as a file that was skipped.
    /// </summary>
    public enum FingerprintCategoryOperationStatus
    {
        Success = 0,
        ServerError,
        NotEnoughDataError,
        PasswordProtectedError,
        FileAccessError,
        TimeoutError,
        FileIsTooBigError,
        ClientError,
        NetworkCommunicationError,
        DatabaseError
    }
}
