namespace Enterprise.Common.Dlp
{
    /// <summary>
    /// Whether an incident was restored, or was left because the store holds it already.
    /// </summary>
    public sealed class IncidentRestoringResult
    {
        public IncidentRestoringResult(bool isSucceeded)
        {
            IsSucceeded = isSucceeded;
        }

        public bool IsSucceeded { get; private set; }
    }
}
