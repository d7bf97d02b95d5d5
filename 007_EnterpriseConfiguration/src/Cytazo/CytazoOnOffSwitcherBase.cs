using System;
using System.Collections.Generic;
using Enterprise.Configuration.UpdateNotifications;
using Enterprise.Pelnelix.Interfaces.Licensing;

namespace Enterprise.Configuration.Cytazo
{
	/// <summary>
	/// Switches a component's use of the cloud reputation service: on only while the user agreement is accepted
	/// and the licence gives full functionality. The state is worked out anew and passed on after each update of
	/// a watched subset.
	/// </summary>
	public abstract class CytazoOnOffSwitcherBase
	{
		private readonly List<ISubsetUpdatingSubscription> _subscriptions = new List<ISubsetUpdatingSubscription>();

		protected CytazoOnOffSwitcherBase(IAfterSubsetUpdatedEventSource subsetUpdatedEventSource, IEnumerable<Type> monitoredSubsetTypes)
		{
			foreach (var monitoredSubsetType in monitoredSubsetTypes)
			{
				_subscriptions.Add(subsetUpdatedEventSource.SubscribeToSubsetUpdatedEvent(monitoredSubsetType, UpdateCytazoState));
			}
		}

		/// <summary>
		/// Whether the component may use the cloud and send statistics to it.
		/// </summary>
		public bool IsCytazoStatisticsEnabled()
		{
			return IsCytazoAgreementAccepted() && GetLicenseFunctionalityLevel() == FunctionalityLevel.FullFunctionality;
		}

		protected abstract void SetCytazoState(bool enabled);

		protected abstract bool IsCytazoAgreementAccepted();

		protected abstract FunctionalityLevel GetLicenseFunctionalityLevel();

		private void UpdateCytazoState()
		{
			SetCytazoState(IsCytazoStatisticsEnabled());
		}
	}
}
