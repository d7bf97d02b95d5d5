namespace Enterprise.Common.Services
{
    /// <summary>
    /// Something that can be stopped.
    /// </summary>
    public interface IStoppable
    {
        void Stop();
    }
}
