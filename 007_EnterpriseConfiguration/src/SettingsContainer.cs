namespace Enterprise.Configuration
{
    /// <summary>
    ///   A set of subsets that are used together, held in the properties of a derived class.
    /// </summary>
    public abstract class SettingsContainer
    {
    }
}
