using System.ServiceModel;

namespace Enterprise.Pelnelix.Interfaces
{
    /// <summary>
    ///   Raises event about storage updating.
    /// </summary>
    [ServiceContract]
    public interface IStorageUpdatedNotifier
    {
        /// <summary>
        ///    Raise event about storage updated.
        /// </summary>
        [OperationContract]
        void RaiseStorageUpdatedEvent();
    }
}
