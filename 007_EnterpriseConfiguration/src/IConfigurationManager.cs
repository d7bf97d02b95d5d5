namespace Enterprise.Configuration
{
    /// <summary>
    ///   Loads and saves subsets.
    /// </summary>
    public interface IConfigurationManager : IConfigurationLoader
    {
        void Save(object subset);
    }
}
