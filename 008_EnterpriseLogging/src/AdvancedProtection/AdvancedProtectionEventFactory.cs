/*
 * Builds a new audit row for an event type with most fields filled in: the current UTC time, the
 * full machine name as subject, the success result, and the Windows user of the current WCF call.
 * Every other column is set to an empty string rather than left null. Callers then change fields
 * on the returned entry, such as the result or the user, before writing it.
 */
using System.ServiceModel;
using Enterprise.Common;
using Enterprise.Common.Utilities;

namespace Enterprise.Logging.AdvancedProtection
{
    public sealed class AdvancedProtectionEventFactory
    {
        private readonly IFullMachineNameProvider _fullMachineNameProvider;
        private readonly ICurrentTimeProvider _timeProvider;

        public AdvancedProtectionEventFactory(IFullMachineNameProvider fullMachineNameProvider, ICurrentTimeProvider timeProvider)
        {
            _fullMachineNameProvider = fullMachineNameProvider;
            _timeProvider = timeProvider;
        }

        public AdvancedProtectionCsvLogEntry CreateLoggingEvent(string eventType)
        {
            const string successResult = "Успешно";
            return new AdvancedProtectionCsvLogEntry
            {
                UtcTime = TimeFormattingUtils.GetIncidentUtcTime(_timeProvider),
                EventType = eventType,
                SubjectId = GetFullyQualifiedServerName(),
                EventResult = successResult,
                User = GetLoginNameForCurrentWcfCall(),
                SettingChanged = string.Empty,
                BasesIssueDate = string.Empty,
                AntivirusScanMode = string.Empty,
                AntivirusScanSettings = string.Empty,
                ThreatDescription = string.Empty
            };
        }

        private string GetFullyQualifiedServerName()
        {
            return _fullMachineNameProvider.GetFullMachineName();
        }

        /// <summary>
        /// OperationContext.Current belongs to the executing WCF call. On startup code, timers or
        /// other threads it is null, so the user comes out empty. A call without a security context
        /// also gives an empty user.
        /// </summary>
        private static string GetLoginNameForCurrentWcfCall()
        {
            var operationContext = OperationContext.Current;
            if (operationContext == null) return string.Empty;
            var securityContext = operationContext.ServiceSecurityContext;
            return securityContext != null ? CreateAdministratorName(securityContext) : string.Empty;
        }

        private static string CreateAdministratorName(ServiceSecurityContext serviceSecurityContext)
        {
            // Wraps the caller's Windows account name in the fixed administrator text. For
            // example, DOMAIN\admin becomes "Администратор (DOMAIN\admin)".
            return string.Format("Администратор ({0})", serviceSecurityContext.WindowsIdentity.Name);
        }
    }
}
