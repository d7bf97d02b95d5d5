namespace Enterprise.ObjectStore
{
    /// <summary>
    /// The store in which a watchdog client keeps its objects, in the store folder of its data folder.
    /// </summary>
    public interface IObjectStore
    {
    }
}
