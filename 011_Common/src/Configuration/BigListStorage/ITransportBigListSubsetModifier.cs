/*
 * WCF service contract that mirrors the big-list modifier over the wire: the big-list type travels
 * as a string and items as serialized strings, while deletes still use plain string ids.
 */
using System.ServiceModel;

namespace Common.Configuration.BigListStorage
{
    [ServiceContract]
    public interface ITransportBigListSubsetModifier
    {
        [OperationContract]
        void Update(string bigListType, string serializedItem);

        [OperationContract]
        void Add(string bigListType, string serializedItem);

        [OperationContract]
        void AddRange(string bigListType, string[] serializedItems);

        [OperationContract]
        void Delete(string bigListType, string itemId);

        [OperationContract]
        void DeleteRange(string bigListType, string[] idsToDelete);
    }
}
