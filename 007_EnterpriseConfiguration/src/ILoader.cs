namespace Enterprise.Configuration
{
    /// <summary>
    ///   Loads what a component needs before it starts.
    /// </summary>
    public interface ILoader
    {
        void Load();
    }
}
