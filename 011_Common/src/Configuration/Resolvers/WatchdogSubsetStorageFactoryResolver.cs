using Enterprise.Configuration;
using Enterprise.Configuration.Storage;

namespace Common.Configuration.Resolvers
{
	using global::Configuration.SecurityForExchange.ExchangeWebServices;

	/// <summary>This is Watchdog Subset Storage Factory Resolver implementation</summary>
public sealed class WatchdogSubsetStorageFactoryResolver : ISubsetStorageFactoryResolver
{
	/// <summary>Initializes the Subset Storage Factory Resolver for Watchdog</summary>
	/// <param name="exchangeRolesProvider">Status provider that says what roles of exchange server is installed</param>
	/// <param name="watchdogWithAdResolver">Standard Watchdog's resolver instance</param>
	/// <param name="watchdogOnEdgeResolver">Resolver that use explicit storage instead of active directory</param>
	public WatchdogSubsetStorageFactoryResolver(IExchangeRolesProvider exchangeRolesProvider, ISubsetStorageFactoryResolver watchdogWithAdResolver, ISubsetStorageFactoryResolver watchdogOnEdgeResolver)
	{
		_exchangeRolesProvider = exchangeRolesProvider;
		_watchdogWithAdResolver = watchdogWithAdResolver;
		_watchdogOnEdgeResolver = watchdogOnEdgeResolver;
	}

	/// <summary>Resolves strage factory that may be used to create storage for subset and load/save it's values</summary>
	/// <param name="settingsType">Settings type of requested subset.</param>
	public ISubsetTypeUnawareStorageFactory Resolve(System.Type settingsType)
	{
		// The role is checked on every call instead of being cached, so a subset resolved before
		// and after the edge role appears can land in different storage.
		return Resolver.Resolve(settingsType);
	}

	private ISubsetStorageFactoryResolver Resolver
	{
		// The edge transport role switches the whole resolution to the resolver that avoids Active
		// Directory; every other server uses the AD resolver.
		get { return _exchangeRolesProvider.IsEdgeTransportRoleExist ? _watchdogOnEdgeResolver : _watchdogWithAdResolver; }
	}

	private readonly IExchangeRolesProvider _exchangeRolesProvider;
	private readonly ISubsetStorageFactoryResolver _watchdogWithAdResolver;
	private readonly ISubsetStorageFactoryResolver _watchdogOnEdgeResolver;
}
}
