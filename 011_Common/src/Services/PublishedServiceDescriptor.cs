/*
 * Wraps published services in descriptors, then hands every descriptor of a given type found in a
 * container to a WCF publisher; also builds a provider factory from a fixed GUID.
 */
using System;
using System.Linq;
using Enterprise.Common;
using Enterprise.Common.ServiceInfrastructure;
using Enterprise.Common.Services;
using Enterprise.LiteContainer;

namespace Common.Services
{
	public class PublishedServiceDescriptor
	{
		public PublishedServiceDescriptor( PublishedService publishedService )
		{
			// A null service is rejected here, so PublishedService is never null once the
			// descriptor exists.
			AdvancedGuard.CheckValuesNotNull( publishedService );

			PublishedService = publishedService;
		}

		public PublishedService PublishedService { get; private set; }
	}

	public class LocalPublishedServiceDescriptor : PublishedServiceDescriptor
	{
		public LocalPublishedServiceDescriptor( PublishedService publishedService ) : base( publishedService ) { }
	}
}

namespace Common.Services
{
	public sealed class ProviderFactoryCreator
	{
		public const string ProviderGuid = "24B06458-F297-4254-8A8B-9809F34A932C";
		public static ProviderFactory CreateProviderFactory()
		{
			return new ProviderFactory( new Guid( ProviderGuid ) );
		}
	}
}

namespace Common.Services
{
	public class WcfServicesPublisherFromContainer<TServiceDescriptor> where TServiceDescriptor : PublishedServiceDescriptor
	{
		public WcfServicesPublisherFromContainer( ILiteContainerAccessor container, IWcfServiceEndpointDescriber endpointDescriber )
		{
			AdvancedGuard.CheckValuesNotNull( container, endpointDescriber );

			// Every registered provider for TServiceDescriptor is resolved and its
			// PublishedService extracted; Select is lazy, so GetObject runs only when the
			// publisher enumerates the sequence.
			var serviceDescriptions = container.GetAllObjectProvidersForType( typeof( TServiceDescriptor ) ).Select( item => ( ( PublishedServiceDescriptor ) item.GetObject() ).PublishedService );
			// The publisher instance is not stored in any field.
			new WcfServicesPublisher( serviceDescriptions, endpointDescriber );
		}

	}
}
