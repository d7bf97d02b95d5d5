using System;

namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Represent additional subscription info.
    /// </summary>
    [Serializable]
    public sealed class SubscriptionInfo
    {
        /// <summary>
        /// Represents absent subscription info
        /// </summary>
        public static readonly SubscriptionInfo Absent = new SubscriptionInfo(DateTime.MinValue, SubscriptionExpirationType.Unknown, 0, string.Empty, SubscriptionState.Unknown, SubscriptionStateReason.Undefined);

        /// <summary>
        /// Initialize a new instance of the <see cref="SubscriptionInfo"/> class.
        /// </summary>
        /// <param name="endDate">A date till which subscription will be active.</param>
        /// <param name="endDateType">A restriction told about "end date" property.</param>
        /// <param name="graceTermInDays">Grace term in days.</param>
        /// <param name="providerUrl">Url of subscription provider.</param>
        /// <param name="state">Current state of subscription.</param>
        /// <param name="stateReason">Reason of current subscription state.</param>
        public SubscriptionInfo(DateTime endDate, SubscriptionExpirationType endDateType,
            int graceTermInDays, string providerUrl, SubscriptionState state, SubscriptionStateReason stateReason)
        {
            // Absent uses MinValue, zero grace days, an empty URL and the zero member of each enum
            // (Unknown, Unknown, Undefined), so it has the same enum values as a
            // default-initialised field.
            EndDate = endDate;
            EndDateType = endDateType;
            // GraceTermInDays is stored as given; nothing here relates it to EndDate or checks its
            // sign.
            GraceTermInDays = graceTermInDays;
            ProviderUrl = providerUrl;
            State = state;
            StateReason = stateReason;
        }

        /// <summary>
        /// A date till which subscription will be active.
        /// </summary>
        public DateTime EndDate { get; }

        /// <summary>
        /// A restriction told about "end date" property.
        /// </summary>
        public SubscriptionExpirationType EndDateType { get; }

        /// <summary>
        /// Grace term in days.
        /// </summary>
        public int GraceTermInDays { get; }

        /// <summary>
        /// Url of subscription provider.
        /// </summary>
        public string ProviderUrl { get; }

        /// <summary>
        /// Current state of subscription.
        /// </summary>
        public SubscriptionState State { get; }

        /// <summary>
        /// Reason of current subscription state.
        /// </summary>
        public SubscriptionStateReason StateReason { get; }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // ProviderUrl is printed in full and EndDate uses the current culture, so this text is
            // for logs only.
            return string.Format("SubscriptionInfo: EndDate={0}, EndDateType={1}, GraceTermInDays={2}, ProviderUrl={3}, State={4}, StateReason={5}", EndDate, EndDateType, GraceTermInDays, ProviderUrl, State, StateReason);
        }
    }
}
