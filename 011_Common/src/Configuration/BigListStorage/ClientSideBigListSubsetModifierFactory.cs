/*
 * Creates client-side big-list modifiers. Each Create call builds a new adapter over the same
 * shared transport, serializer provider and subset type manager.
 */
using Configuration.SecurityForExchange;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration.Persistence;
using Enterprise.Configuration;

namespace Common.Configuration.BigListStorage
{
	public sealed class ClientSideBigListSubsetModifierFactory : IClientSideBigListSubsetModifierFactory
	{
		public ClientSideBigListSubsetModifierFactory(ITransportBigListSubsetModifier transportBigListSubsetModifier, IXmlSerializerProvider xmlSerializerProvider, ISubsetTypeManager subsetTypeManager)
		{
			_transportBigListSubsetModifier = transportBigListSubsetModifier;
			_xmlSerializerProvider = xmlSerializerProvider;
			_subsetTypeManager = subsetTypeManager;
		}

		public IBigListSubsetModifier<TBigListItem> Create<TBigListSubset, TBigListItem>()
			where TBigListSubset : class, IBigListSubset<TBigListItem>
			where TBigListItem : class, IIdentifiable
		{
			// A new adapter is built on every call, so its serializer lookup runs again each time.
			// The returned instances share the transport modifier, so all client writes go through
			// the same channel.
			return new BigListSubsetModifierAdapter<TBigListSubset, TBigListItem>(_transportBigListSubsetModifier, _xmlSerializerProvider, _subsetTypeManager);
		}

		private readonly ITransportBigListSubsetModifier _transportBigListSubsetModifier;
		private readonly IXmlSerializerProvider _xmlSerializerProvider;
		private readonly ISubsetTypeManager _subsetTypeManager;
	}
}
