namespace Enterprise.Common.Threading
{
    /// <summary>
    /// A job waiting for its delay; once canceled it does not run.
    /// </summary>
    public interface ICancelableDelayedJob
    {
        void Cancel();
    }
}
