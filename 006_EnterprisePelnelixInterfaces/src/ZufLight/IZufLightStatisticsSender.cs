using System.ServiceModel;

namespace Enterprise.Pelnelix.Interfaces.ZufLight
{
    /// <summary>
    /// Interface for <see cref="ZufLightStatistics"/> sender.
    /// </summary>
    [ServiceContract]
    public interface IZufLightStatisticsSender
    {
        /// <summary>
        /// Tries send <paramref name="statistics"/>.
        /// </summary>
        /// <param name="statistics">Statistics data to send.</param>
        /// <returns>True if <paramref name="statistics"/> is sended.</returns>
        [OperationContract]
        bool TrySend(ZufLightStatistics statistics);
    }
}
