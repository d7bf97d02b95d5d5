/*
 * Typed extension methods over IResourceProvider, one per resource key; each asks GetString for
 * the key spelled as the method name after GetString_. Accessors with parameters pass the text as
 * a composite format to string.Format, and arguments fill {0}, {1} and {2} in parameter order. A
 * template naming a slot past the arguments throws FormatException, and a literal brace in such a
 * template must be doubled. Accessors without parameters return the text untouched. Nothing is
 * cached, so every call asks the provider again.
 */
namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Typed accessors of the product's string resources, one per resource name.
    /// </summary>
    public static class EnterpriseResourcesStringsResourceProviderHelper
    {
        /// <summary>
        /// arg0 goes into {0}; a null arg0 is written as empty text.
        /// </summary>
        public static string GetString_ActiveDirectory_GroupWasNotFound(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("ActiveDirectory_GroupWasNotFound"), arg0);
        }

        /// <summary>
        /// Formats like the group accessor above: arg0 fills {0} and nothing else.
        /// </summary>
        public static string GetString_ActiveDirectory_UserWasNotFound(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("ActiveDirectory_UserWasNotFound"), arg0);
        }

        /// <summary>
        /// One argument, so the template may use {0} only; a {1} would throw FormatException.
        /// </summary>
        public static string GetString_Configuration_ActiveDirectoryObjectNotFound(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Configuration_ActiveDirectoryObjectNotFound"), arg0);
        }

        /// <summary>
        /// Returned as stored; no placeholder in it is filled.
        /// </summary>
        public static string GetString_Installer_RootActiveDirectoryContainerName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Installer_RootActiveDirectoryContainerName");
        }

        /// <summary>
        /// Read fresh on each call, like every accessor here.
        /// </summary>
        public static string GetString_Installer_RootActiveDirectoryObjectName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Installer_RootActiveDirectoryObjectName");
        }

        /// <summary>
        /// Plain text, so a brace in it needs no doubling.
        /// </summary>
        public static string GetString_Common_Ok(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Ok");
        }

        /// <summary>
        /// Unformatted; whatever the provider returns, null included, is passed through unchanged.
        /// </summary>
        public static string GetString_Common_Cancel(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Cancel");
        }

        /// <summary>
        /// Plain text, returned exactly as the provider gives it.
        /// </summary>
        public static string GetString_Common_LoadingData(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_LoadingData");
        }

        /// <summary>
        /// Unformatted text; no arguments and no culture apply.
        /// </summary>
        public static string GetString_Common_SavingData(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_SavingData");
        }

        /// <summary>
        /// Returned unformatted, so any separators in the stored text reach the caller as written.
        /// </summary>
        public static string GetString_Common_FileDialogAllFilesFilter(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_FileDialogAllFilesFilter");
        }

        /// <summary>
        /// arg0 is a string, so a caller with a count must turn it into text first; it fills {0}.
        /// </summary>
        public static string GetString_Common_MoreItemsSkippedMessage(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Common_MoreItemsSkippedMessage"), arg0);
        }

        /// <summary>
        /// Plain text with no slot to fill.
        /// </summary>
        public static string GetString_DlpPolicy_NameEmpty(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_NameEmpty");
        }

        /// <summary>
        /// arg0 fills {0}; because it is a string, it appears exactly as passed, with no culture
        /// formatting.
        /// </summary>
        public static string GetString_DlpPolicy_PolicyNameIsTooLong(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("DlpPolicy_PolicyNameIsTooLong"), arg0);
        }

        /// <summary>
        /// Plain text; nothing is substituted.
        /// </summary>
        public static string GetString_DlpPolicy_NameAlreadyExists(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_NameAlreadyExists");
        }

        /// <summary>
        /// Same shape as PolicyNameIsTooLong: one string goes into {0}.
        /// </summary>
        public static string GetString_DlpPolicy_RegulationReferenceTextIsTooLong(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("DlpPolicy_RegulationReferenceTextIsTooLong"), arg0);
        }

        /// <summary>
        /// Plain text from the provider.
        /// </summary>
        public static string GetString_Notification_RecipientsAreEmpty(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Notification_RecipientsAreEmpty");
        }

        /// <summary>
        /// Plain text; the Successfully and Failed accessors below read sibling keys.
        /// </summary>
        public static string GetString_Emailing_TrySendTestEmailRunning(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Emailing_TrySendTestEmailRunning");
        }

        /// <summary>
        /// Plain text, read anew each time.
        /// </summary>
        public static string GetString_Emailing_TrySendTestEmailSuccessfully(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Emailing_TrySendTestEmailSuccessfully");
        }

        /// <summary>
        /// Plain text; no detail is added to it here.
        /// </summary>
        public static string GetString_Emailing_TrySendTestEmailFailed(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Emailing_TrySendTestEmailFailed");
        }

        /// <summary>
        /// Plain text; the underscore before Period is part of the key.
        /// </summary>
        public static string GetString_Reports_Incorrect_Period(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_Incorrect_Period");
        }

        /// <summary>
        /// Plain text with no arguments.
        /// </summary>
        public static string GetString_Reports_CreatingReport(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_CreatingReport");
        }

        /// <summary>
        /// Returned as stored.
        /// </summary>
        public static string GetString_Reports_Saving(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_Saving");
        }

        /// <summary>
        /// arg0 fills {0}; literal braces elsewhere in this template must be doubled to survive
        /// string.Format.
        /// </summary>
        public static string GetString_Reports_SavingError(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Reports_SavingError"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}: with arg0 "Weekly" and a template "Remove {0}?", the result is "Remove
        /// Weekly?".
        /// </summary>
        public static string GetString_Reports_ReportRemoveQuestionMessage(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Reports_ReportRemoveQuestionMessage"), arg0);
        }

        /// <summary>
        /// Plain text; unlike the removed message below, it takes no argument.
        /// </summary>
        public static string GetString_Reports_ReportRemovingMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_ReportRemovingMessage");
        }

        /// <summary>
        /// One string argument goes into {0}.
        /// </summary>
        public static string GetString_Reports_ReportRemovedMessage(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Reports_ReportRemovedMessage"), arg0);
        }

        /// <summary>
        /// arg0 goes into {0}; the Detailed accessor below takes the same single argument.
        /// </summary>
        public static string GetString_RootPane_ServerOnHost(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("RootPane_ServerOnHost"), arg0);
        }

        /// <summary>
        /// Also one string into {0}, but it reads its own key, not the short one.
        /// </summary>
        public static string GetString_RootPane_ServerOnHostDetailed(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("RootPane_ServerOnHostDetailed"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_RootPane_ConnectToServer(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("RootPane_ConnectToServer");
        }

        /// <summary>
        /// Plain text, unformatted.
        /// </summary>
        public static string GetString_RootPane_ServerName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("RootPane_ServerName");
        }

        /// <summary>
        /// Plain text; RemoveServerDescription below reads a separate key.
        /// </summary>
        public static string GetString_RootPane_RemoveServer(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("RootPane_RemoveServer");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_RootPane_RemoveServerDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("RootPane_RemoveServerDescription");
        }

        /// <summary>
        /// Plain text, returned as the provider gives it.
        /// </summary>
        public static string GetString_SnapIn_RootNodeName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_RootNodeName");
        }

        /// <summary>
        /// Plain text; each node name has its own key.
        /// </summary>
        public static string GetString_SnapIn_DlpDashboardNodeName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_DlpDashboardNodeName");
        }

        /// <summary>
        /// Plain text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_SnapIn_DlpCategoriesAndPoliciesNodeName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_DlpCategoriesAndPoliciesNodeName");
        }

        /// <summary>
        /// Plain text, unformatted.
        /// </summary>
        public static string GetString_SnapIn_DlpIncidentsNodeName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_DlpIncidentsNodeName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_SnapIn_DlpReportsNodeName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_DlpReportsNodeName");
        }

        /// <summary>
        /// Plain text, read fresh on each call.
        /// </summary>
        public static string GetString_SnapIn_LicensingNodeName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_LicensingNodeName");
        }

        /// <summary>
        /// Plain text; the description below is a separate key.
        /// </summary>
        public static string GetString_SnapIn_Refresh(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_Refresh");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_SnapIn_RefreshDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_RefreshDescription");
        }

        /// <summary>
        /// Plain text; UpdaterSettingsDescription reads a sibling key.
        /// </summary>
        public static string GetString_SnapIn_UpdaterSettings(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_UpdaterSettings");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_SnapIn_UpdaterSettingsDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("SnapIn_UpdaterSettingsDescription");
        }

        /// <summary>
        /// Plain text; the collection and progress texts below have their own keys.
        /// </summary>
        public static string GetString_Storage_SavingFile(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Storage_SavingFile");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Storage_SavingFileCollection(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Storage_SavingFileCollection");
        }

        /// <summary>
        /// arg0 fills {0}; because it is a string, no number formatting happens here.
        /// </summary>
        public static string GetString_Storage_SavingFileProgress(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Storage_SavingFileProgress"), arg0);
        }

        /// <summary>
        /// Plain text with no slot.
        /// </summary>
        public static string GetString_Storage_FilesNotSavedErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Storage_FilesNotSavedErrorMessage");
        }

        /// <summary>
        /// arg0 fills {0}; a null arg0 leaves that slot empty.
        /// </summary>
        public static string GetString_Storage_FileNotCreatedErrorMessage(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Storage_FileNotCreatedErrorMessage"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Storage_NotEnoughDiskSpaceErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Storage_NotEnoughDiskSpaceErrorMessage");
        }

        /// <summary>
        /// The first of five error-type texts that share the DlpDashboard_DlpModuleErrorType_
        /// prefix; all five are plain.
        /// </summary>
        public static string GetString_DlpDashboard_DlpModuleErrorType_DatabaseConnection(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_DatabaseConnection");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpDashboard_DlpModuleErrorType_NotInstalled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_NotInstalled");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpDashboard_DlpModuleErrorType_Scanning(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_Scanning");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpDashboard_DlpModuleErrorType_ServerUnavailable(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_ServerUnavailable");
        }

        /// <summary>
        /// Plain text; the last of the five error types.
        /// </summary>
        public static string GetString_DlpDashboard_DlpModuleErrorType_License(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_License");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Licensing_AdditionalKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_AdditionalKey");
        }

        /// <summary>
        /// Plain text; EmptyLicenseNumber below is a separate key.
        /// </summary>
        public static string GetString_Licensing_EmptyLicenseOwner(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_EmptyLicenseOwner");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Licensing_EmptyLicenseNumber(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_EmptyLicenseNumber");
        }

        /// <summary>
        /// Plain text, returned as stored.
        /// </summary>
        public static string GetString_Error_OperationAccessDeniedMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Error_OperationAccessDeniedMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicy_SkipObjects(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_SkipObjects");
        }

        /// <summary>
        /// Plain text; the key ends in Action, unlike SkipObjects above.
        /// </summary>
        public static string GetString_DlpPolicy_BlockObjectsAction(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_BlockObjectsAction");
        }

        /// <summary>
        /// The first of the detailed-report labels; all are plain and unformatted.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentId(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentId");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentStatus(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentStatus");
        }

        /// <summary>
        /// Plain text; any date shown with this label is formatted elsewhere, not here.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentDateTime(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentDateTime");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentDetectedViolationsCount(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentDetectedViolationsCount");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentAction(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentAction");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentManager(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentManager");
        }

        /// <summary>
        /// One of three sorting texts under DlpByUsersReport_Sorting_; all plain.
        /// </summary>
        public static string GetString_DlpByUsersReport_Sorting_IncidentsCount(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpByUsersReport_Sorting_IncidentsCount");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpByUsersReport_Sorting_UserName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpByUsersReport_Sorting_UserName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpByUsersReport_Sorting_Department(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpByUsersReport_Sorting_Department");
        }

        /// <summary>
        /// Plain text; the four report names here have the DlpReports_ prefix.
        /// </summary>
        public static string GetString_DlpReports_DetailedIncidentReport(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_DetailedIncidentReport");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_UsersStatisticsReport(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_UsersStatisticsReport");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_KpiReport(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_KpiReport");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_PoliciesStatisticsReport(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_PoliciesStatisticsReport");
        }

        /// <summary>
        /// One of four filter-operation texts; all plain.
        /// </summary>
        public static string GetString_DlpIncidentFilterOperation_Equals(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentFilterOperation_Equals");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentFilterOperation_NotEquals(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentFilterOperation_NotEquals");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentFilterOperation_Closed(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentFilterOperation_Closed");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentFilterOperation_Opened(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentFilterOperation_Opened");
        }

        /// <summary>
        /// DlpIncidentStatusLocalizer uses it for DlpIncidentStatus.New, whose LocalizationId names
        /// the same key.
        /// </summary>
        public static string GetString_DlpIncidents_Status_New(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_Status_New");
        }

        /// <summary>
        /// DlpIncidentStatusLocalizer uses it for InProgress.
        /// </summary>
        public static string GetString_DlpIncidents_Status_InProgress(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_Status_InProgress");
        }

        /// <summary>
        /// DlpIncidentStatusLocalizer uses it for Resolved, whose key ends in ResolvedIssue rather
        /// than the member name.
        /// </summary>
        public static string GetString_DlpIncidents_Status_ResolvedIssue(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_Status_ResolvedIssue");
        }

        /// <summary>
        /// DlpIncidentStatusLocalizer uses it for FalsePositive.
        /// </summary>
        public static string GetString_DlpIncidents_Status_FalsePositive(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_Status_FalsePositive");
        }

        /// <summary>
        /// DlpIncidentStatusLocalizer uses it for InvalidIncident; key and member name differ.
        /// </summary>
        public static string GetString_DlpIncidents_Status_NotAnIncident(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_Status_NotAnIncident");
        }

        /// <summary>
        /// DlpIncidentStatusLocalizer uses it for Closed, under the key ClosedByOtherReason.
        /// </summary>
        public static string GetString_DlpIncidents_Status_ClosedByOtherReason(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_Status_ClosedByOtherReason");
        }
    
        /// <summary>
        /// Plain text; a further detailed-report label after the earlier six.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentSender(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentSender");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentToAddresses(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentToAddresses");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetailedReport_IncidentSubject(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetailedReport_IncidentSubject");
        }

        /// <summary>
        /// The notification subject and body templates that follow are returned unformatted, so any
        /// placeholders in them stay in the text.
        /// </summary>
        public static string GetString_Antivirus_Notification_AdministratorNotificationSubjectTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_AdministratorNotificationSubjectTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_Antivirus_Notification_GeneralNotificationSubjectTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_GeneralNotificationSubjectTemplate");
        }

        /// <summary>
        /// Unformatted; any placeholders are not filled here.
        /// </summary>
        public static string GetString_Antivirus_Notification_SenderCorruptedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_SenderCorruptedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_Antivirus_Notification_RecepientCorruptedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_RecepientCorruptedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_Antivirus_Notification_AdministratorCorruptedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_AdministratorCorruptedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_Antivirus_Notification_GeneralCorruptedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_GeneralCorruptedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted; any placeholders are not filled here.
        /// </summary>
        public static string GetString_Antivirus_Notification_SenderInfectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_SenderInfectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_Antivirus_Notification_RecepientInfectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_RecepientInfectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_Antivirus_Notification_AdministratorInfectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_AdministratorInfectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_Antivirus_Notification_GeneralInfectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_GeneralInfectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted; any placeholders are not filled here.
        /// </summary>
        public static string GetString_Antivirus_Notification_SenderProtectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_SenderProtectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_Antivirus_Notification_RecepientProtectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_RecepientProtectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_Antivirus_Notification_AdministratorProtectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_AdministratorProtectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text; the last of the antivirus notification keys.
        /// </summary>
        public static string GetString_Antivirus_Notification_GeneralProtectedObjectNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Notification_GeneralProtectedObjectNotificationBodyTemplate");
        }

        /// <summary>
        /// The attachment-filtering templates are also returned unformatted, braces and all.
        /// </summary>
        public static string GetString_AttachmentFiltering_Notification_SenderAndReceiverNotificationSubjectTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AttachmentFiltering_Notification_SenderAndReceiverNotificationSubjectTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_AttachmentFiltering_Notification_GeneralNotificationSubjectTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AttachmentFiltering_Notification_GeneralNotificationSubjectTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_AttachmentFiltering_Notification_SenderNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AttachmentFiltering_Notification_SenderNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_AttachmentFiltering_Notification_ReceiverNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AttachmentFiltering_Notification_ReceiverNotificationBodyTemplate");
        }

        /// <summary>
        /// Unformatted template text.
        /// </summary>
        public static string GetString_AttachmentFiltering_Notification_GeneralNotificationBodyTemplate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AttachmentFiltering_Notification_GeneralNotificationBodyTemplate");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_ImportExportConfiguration_ConfigurationIsInvalid(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ImportExportConfiguration_ConfigurationIsInvalid");
        }

        /// <summary>
        /// Plain text; a separate key from the one above.
        /// </summary>
        public static string GetString_ImportExportConfiguration_ConfigurationVersionIsIncompatible(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ImportExportConfiguration_ConfigurationVersionIsIncompatible");
        }

        /// <summary>
        /// numberOfEvents fills {0}, firstEventTime {1} and lastEventTime {2}; all three are
        /// strings, so the caller fixes how numbers and times look.
        /// </summary>
        public static string GetString_Logging_NumberOfEventsOccured(this IResourceProvider resourceProvider, string numberOfEvents, string firstEventTime, string lastEventTime)
        {
            return string.Format(resourceProvider.GetString("Logging_NumberOfEventsOccured"), numberOfEvents, firstEventTime, lastEventTime);
        }

        /// <summary>
        /// The order is error into {0}, usedPath into {1} and unavailablePath into {2}; swapping
        /// the arguments swaps the paths in the text.
        /// </summary>
        public static string GetString_Logging_Path_Unavailable_Old_Path_Used(this IResourceProvider resourceProvider, string error, string usedPath, string unavailablePath)
        {
            return string.Format(resourceProvider.GetString("Logging_Path_Unavailable_Old_Path_Used"), error, usedPath, unavailablePath);
        }

        /// <summary>
        /// The first of four plain performance-counter descriptions.
        /// </summary>
        public static string GetString_PerformanceCounters_MailboxAntivirusInterceptorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("PerformanceCounters_MailboxAntivirusInterceptorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_PerformanceCounters_TransportAntivirusInterceptorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("PerformanceCounters_TransportAntivirusInterceptorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_PerformanceCounters_TransportAntispamInterceptorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("PerformanceCounters_TransportAntispamInterceptorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_PerformanceCounters_TransportDlpInterceptorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("PerformanceCounters_TransportDlpInterceptorDescription");
        }

        /// <summary>
        /// reportType fills {0}; e.g. "Kpi" with a template "{0} report" gives "Kpi report".
        /// </summary>
        public static string GetString_Report_QuickReportName(this IResourceProvider resourceProvider, string reportType)
        {
            return string.Format(resourceProvider.GetString("Report_QuickReportName"), reportType);
        }

        /// <summary>
        /// Plain text; one of three action names.
        /// </summary>
        public static string GetString_Action_Skip(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Action_Skip");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Action_DeleteObject(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Action_DeleteObject");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Action_DeleteMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Action_DeleteMessage");
        }

        /// <summary>
        /// The first of five component-state texts; all plain.
        /// </summary>
        public static string GetString_Dashboard_ProductComponentStateNotInstalled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_ProductComponentStateNotInstalled");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Dashboard_ProductComponentStateTurnedOff(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_ProductComponentStateTurnedOff");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Dashboard_ProductComponentStateRunning(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_ProductComponentStateRunning");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Dashboard_ProductComponentStateWorksWithErrors(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_ProductComponentStateWorksWithErrors");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Dashboard_ProductComponentStateImpossibleToInstall(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_ProductComponentStateImpossibleToInstall");
        }

        /// <summary>
        /// Plain text; its NotInstalled pair follows.
        /// </summary>
        public static string GetString_Dashboard_AdditionalLicenceInstalled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_AdditionalLicenceInstalled");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Dashboard_AdditionalLicenceNotInstalled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Dashboard_AdditionalLicenceNotInstalled");
        }

        /// <summary>
        /// arg0 fills {0}; the Abort and Started accessors below take one string in the same way.
        /// </summary>
        public static string GetString_Antivirus_ScanningTaskUserTriedToRun(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Antivirus_ScanningTaskUserTriedToRun"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_Antivirus_ScanningTaskUserTriedToAbort(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Antivirus_ScanningTaskUserTriedToAbort"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}; Stopped below takes no argument.
        /// </summary>
        public static string GetString_Antivirus_ScanningTaskStarted(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Antivirus_ScanningTaskStarted"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Antivirus_ScanningTaskStopped(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_ScanningTaskStopped");
        }

        /// <summary>
        /// Plain text; Custom below is its pair.
        /// </summary>
        public static string GetString_Antivirus_ScanningTaskTypeFull(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_ScanningTaskTypeFull");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Antivirus_ScanningTaskTypeCustom(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_ScanningTaskTypeCustom");
        }

        /// <summary>
        /// One of three start-reason texts; all plain.
        /// </summary>
        public static string GetString_Scheduling_TaskStartReasonManual(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Scheduling_TaskStartReasonManual");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Scheduling_TaskStartReasonScheduled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Scheduling_TaskStartReasonScheduled");
        }

        /// <summary>
        /// Plain text; the key suffix is Odn, as written.
        /// </summary>
        public static string GetString_Scheduling_TaskStartReasonOdn(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Scheduling_TaskStartReasonOdn");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Installer_ServiceName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Installer_ServiceName");
        }

        /// <summary>
        /// arg0 is inserted whole; joining several values into one string is up to the caller.
        /// </summary>
        public static string GetString_DlpDashboard_DlpModuleError_AffectedServerFqdnList(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("DlpDashboard_DlpModuleError_AffectedServerFqdnList"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpDashboard_PickCategoriesDialogTitle(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_PickCategoriesDialogTitle");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpDashboard_AllCategoriesText(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_AllCategoriesText");
        }

        /// <summary>
        /// arg0, arg1 and arg2 fill {0}, {1} and {2}; the template may use them in any order, such
        /// as "{2}: {0}/{1}".
        /// </summary>
        public static string GetString_DlpDashboard_IncidentsCountTooltip(this IResourceProvider resourceProvider, string arg0, string arg1, string arg2)
        {
            return string.Format(resourceProvider.GetString("DlpDashboard_IncidentsCountTooltip"), arg0, arg1, arg2);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpNotifications_DialogHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpNotifications_DialogHeader");
        }

        /// <summary>
        /// subsetName goes into {0}, location into {1} and reason into {2}; a null reason leaves
        /// {2} empty.
        /// </summary>
        public static string GetString_Configuration_SubsetLoadingFailed(this IResourceProvider resourceProvider, string subsetName, string location, string reason)
        {
            return string.Format(resourceProvider.GetString("Configuration_SubsetLoadingFailed"), subsetName, location, reason);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Installer_EventLogCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Installer_EventLogCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_ServiceCannotBeStarted_AdIsUnavailable(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ServiceCannotBeStarted_AdIsUnavailable");
        }

        /// <summary>
        /// arg0 fills {0}; formatted like GroupWasNotFound but under its own key.
        /// </summary>
        public static string GetString_ActiveDirectory_SeveralGroupsWereFound(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("ActiveDirectory_SeveralGroupsWereFound"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_UserUpgradeNote_ForBlackAndWhiteLists(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("UserUpgradeNote_ForBlackAndWhiteLists");
        }

        /// <summary>
        /// Plain text, returned with any spaces it holds, since nothing here trims it.
        /// </summary>
        public static string GetString_Antivirus_Infected_CleanSubjectPrefix(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Antivirus_Infected_CleanSubjectPrefix");
        }

        /// <summary>
        /// arg0 is an object: string.Format uses the current culture, a bool appears as True or
        /// False, an enum as its member name, and null as empty text.
        /// </summary>
        public static string GetString_ModuleDiagnostics_AntispamModuleState(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("ModuleDiagnostics_AntispamModuleState"), arg0);
        }

        /// <summary>
        /// An object arg0, formatted as described for the antispam state.
        /// </summary>
        public static string GetString_ModuleDiagnostics_AttachmentFilteringModuleState(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("ModuleDiagnostics_AttachmentFilteringModuleState"), arg0);
        }

        /// <summary>
        /// An object arg0 goes into {0}.
        /// </summary>
        public static string GetString_ModuleDiagnostics_DlpModuleState(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("ModuleDiagnostics_DlpModuleState"), arg0);
        }

        /// <summary>
        /// An object arg0 goes into {0}.
        /// </summary>
        public static string GetString_ModuleDiagnostics_AntivirusModuleState(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("ModuleDiagnostics_AntivirusModuleState"), arg0);
        }

        /// <summary>
        /// An object arg0 goes into {0}; the DatabaseState key below is separate.
        /// </summary>
        public static string GetString_ModuleDiagnostics_DlpDatabaseState(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("ModuleDiagnostics_DlpDatabaseState"), arg0);
        }

        /// <summary>
        /// An object arg0 goes into {0}.
        /// </summary>
        public static string GetString_ModuleDiagnostics_DatabaseState(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("ModuleDiagnostics_DatabaseState"), arg0);
        }

        /// <summary>
        /// Plain text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_ModuleDiagnostics_SqlAvaliable(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ModuleDiagnostics_SqlAvaliable");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_ModuleDiagnostics_AntivirusIsInFallbackMode(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ModuleDiagnostics_AntivirusIsInFallbackMode");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_ModuleDiagnostics_ErrorOccuredWhenScanningTestMessageForVirus(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ModuleDiagnostics_ErrorOccuredWhenScanningTestMessageForVirus");
        }

        /// <summary>
        /// arg0 is formatted with the current culture: an int 500 shows as 500, while a double 1.5
        /// becomes 1,5 under a culture with a decimal comma.
        /// </summary>
        public static string GetString_Configuration_CanNotSaveSubsetBecauseItIsTooLarge(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("Configuration_CanNotSaveSubsetBecauseItIsTooLarge"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentRestore_BackupFileIsCorruptedErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentRestore_BackupFileIsCorruptedErrorMessage");
        }

        /// <summary>
        /// Plain text; the Cytazo subjects and bodies have keys of their own.
        /// </summary>
        public static string GetString_Cytazo_LimitedStateNotificationSubject(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Cytazo_LimitedStateNotificationSubject");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Cytazo_LimitedStateNotificationBody(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Cytazo_LimitedStateNotificationBody");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Cytazo_LimitedStateOverNotificationBody(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Cytazo_LimitedStateOverNotificationBody");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Cytazo_SegmentChangedNotificationSubject(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Cytazo_SegmentChangedNotificationSubject");
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}; each is turned to text with the current culture.
        /// </summary>
        public static string GetString_Cytazo_SegmentChangedNotificationBody(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("Cytazo_SegmentChangedNotificationBody"), arg0, arg1);
        }

        /// <summary>
        /// Two object arguments, into {0} and {1}; null ones appear as empty text.
        /// </summary>
        public static string GetString_Dashboard_SqlServerConnectionError(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("Dashboard_SqlServerConnectionError"), arg0, arg1);
        }

        /// <summary>
        /// Plain text; one of four category-type names.
        /// </summary>
        public static string GetString_DlpCategory_KeywordsCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_KeywordsCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_QuoteFingerprinting(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_QuoteFingerprinting");
        }

        /// <summary>
        /// Plain text; the key uses Sdf as written.
        /// </summary>
        public static string GetString_DlpCategory_SdfCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_SdfCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_TemplateFingerprinting(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_TemplateFingerprinting");
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}; the stored template decides their order in the
        /// result.
        /// </summary>
        public static string GetString_DlpCategory_CaptionTemplate(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_CaptionTemplate"), arg0, arg1);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategory_RemoveConfirmationMessage(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_RemoveConfirmationMessage"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}; Policies and Policy below take one object in the same way.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_Category(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategoriesAndPolicies_Category"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_Policies(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategoriesAndPolicies_Policies"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_Policy(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategoriesAndPolicies_Policy"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicyDescription_PolicyIsDisabled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicyDescription_PolicyIsDisabled");
        }

        /// <summary>
        /// arg0 fills {0}; an int limit such as 1000 shows with no group separator, because "{0}"
        /// has no format string.
        /// </summary>
        public static string GetString_DlpCategory_CommentIsTooLong(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_CommentIsTooLong"), arg0);
        }

        /// <summary>
        /// Plain text; a separate key from Common_LoadingData.
        /// </summary>
        public static string GetString_Common_ReloadingData(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_ReloadingData");
        }

        /// <summary>
        /// One of three policy-result texts; all plain.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Block(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Block");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Pass(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Pass");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Disabled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_PolicyResult_Disabled");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpNotification_SendEmailNotificationToSecurityOfficer(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpNotification_SendEmailNotificationToSecurityOfficer");
        }

        /// <summary>
        /// Plain text; Manager below is its pair.
        /// </summary>
        public static string GetString_DlpPolicy_NotificationReceivers_Violator(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_NotificationReceivers_Violator");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicy_NotificationReceivers_Manager(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_NotificationReceivers_Manager");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Common_Save(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Save");
        }

        /// <summary>
        /// Plain text, returned exactly as stored.
        /// </summary>
        public static string GetString_DlpCategory_SdfCategoryFileDialog(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_SdfCategoryFileDialog");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_KeywordsNotSpecified(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_KeywordsNotSpecified");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategory_KeywordsTextContainsLineThatIsTooLong(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_KeywordsTextContainsLineThatIsTooLong"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}; a length passed as a number is formatted with the current culture.
        /// </summary>
        public static string GetString_DlpCategory_TotalKeywordsTextLengthIsTooLarge(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_TotalKeywordsTextLengthIsTooLarge"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_InvalidKeywordSyntax(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_InvalidKeywordSyntax");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_NameNotSpecified(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_NameNotSpecified");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategory_CategoryNameIsTooLong(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_CategoryNameIsTooLong"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_NameIsNotUnique(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_NameIsNotUnique");
        }

        /// <summary>
        /// Plain text; the editing-dialog labels that follow are plain too.
        /// </summary>
        public static string GetString_DlpPolicyEditingDialog_Actions(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicyEditingDialog_Actions");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicyEditingDialog_Policy(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicyEditingDialog_Policy");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicyEditingDialog_Capture(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicyEditingDialog_Capture");
        }

        /// <summary>
        /// Plain text; the add wizard and the edit dialog read different keys.
        /// </summary>
        public static string GetString_DlpPolicyAddWizard_EnablePolicy(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicyAddWizard_EnablePolicy");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicyEditDialog_EnablePolicy(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicyEditDialog_EnablePolicy");
        }

        /// <summary>
        /// Plain text; separate from the DlpCategory_ names above, with which it shares no key.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_KeywordsCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_KeywordsCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_SdfCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_SdfCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_QuoteFingerprintingCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_QuoteFingerprintingCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_TemplateFingerprintingCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_TemplateFingerprintingCategory");
        }

        /// <summary>
        /// Plain text; the result column has its own key below.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_PolicyColumnTitle(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_PolicyColumnTitle");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_ResultColumnTitle(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_ResultColumnTitle");
        }

        /// <summary>
        /// Plain text; SelectedUser below takes an argument.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_SelectUser(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_SelectUser");
        }

        /// <summary>
        /// arg0 fills {0}; null gives an empty slot.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyApplicability_SelectedUser(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyApplicability_SelectedUser"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_PolicyNotFound(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_PolicyNotFound");
        }

        /// <summary>
        /// Plain text; the update caption below is a separate key.
        /// </summary>
        public static string GetString_DlpCategory_CategoryImportDialogCaption(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_CategoryImportDialogCaption");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_CategoryUpdateDialogCaption(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_CategoryUpdateDialogCaption");
        }

        /// <summary>
        /// Plain text; unlike DlpPolicy_DefaultName, it takes no argument.
        /// </summary>
        public static string GetString_DlpCategory_DefaultName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_DefaultName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FatalImportingErrorSuggestion(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FatalImportingErrorSuggestion");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingAddOperationResults(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingAddOperationResults");
        }

        /// <summary>
        /// Plain text; its suggestion text follows under its own key.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingDatabaseError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingDatabaseError");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingDatabaseErrorSuggestion(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingDatabaseErrorSuggestion");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingDuplicateFiles(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_FingerprintingDuplicateFiles"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingEditOperationResults(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingEditOperationResults");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingEdit_SkippedDueToError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingEdit_SkippedDueToError");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingEdit_SuccessProcessed(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingEdit_SuccessProcessed");
        }

        /// <summary>
        /// Plain text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingFileImportCacelled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingFileImportCacelled");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingFileImportError(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_FingerprintingFileImportError"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingFileImportFinish(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingFileImportFinish");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingFileImportStart(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingFileImportStart");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingFileListIsEmptyError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingFileListIsEmptyError");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportErrorHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImportErrorHeader");
        }

        /// <summary>
        /// Plain text; one of several import error descriptions with separate keys.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportFileAccessErrorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImportFileAccessErrorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportGeneralErrorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImportGeneralErrorDescription");
        }

        /// <summary>
        /// arg0 fills {0}; the key ends in WithParam.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportNotEnoughDataErrorDescriptionWithParam(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_FingerprintingImportNotEnoughDataErrorDescriptionWithParam"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportPasswordProtectedErrorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImportPasswordProtectedErrorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportTimeoutErrorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImportTimeoutErrorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImportTooBigFileErrorDescription(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImportTooBigFileErrorDescription");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImport_Loaded(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImport_Loaded");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingImport_SkippedDueToError(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingImport_SkippedDueToError");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_FingerprintingModificationCancel(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_FingerprintingModificationCancel");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_Import_SecondStepHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_Import_SecondStepHeader");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_QuoteCategoryDetectionThresholdInHashesCount(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_QuoteCategoryDetectionThresholdInHashesCount");
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}, each formatted with the current culture.
        /// </summary>
        public static string GetString_DlpCategory_QuoteFingerprintingImportTotalLoadedInfo(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpCategory_QuoteFingerprintingImportTotalLoadedInfo"), arg0, arg1);
        }

        /// <summary>
        /// Plain text; its suggestion follows.
        /// </summary>
        public static string GetString_DlpCategory_QuoteFingerprintingUpdateErrorHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_QuoteFingerprintingUpdateErrorHeader");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_QuoteFingerprintingUpdateErrorSuggestion(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_QuoteFingerprintingUpdateErrorSuggestion");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_QuoteFingerprintingWaitingHashCalculationMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_QuoteFingerprintingWaitingHashCalculationMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_Removing_SecondStepHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_Removing_SecondStepHeader");
        }

        /// <summary>
        /// Plain text; the error message below is a separate key.
        /// </summary>
        public static string GetString_DlpCategory_SdfCategoryImportErrorHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_SdfCategoryImportErrorHeader");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_SdfCategoryImportErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_SdfCategoryImportErrorMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategory_SdfCategoryType(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategory_SdfCategoryType");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicy_AddDialogCaption(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_AddDialogCaption");
        }

        /// <summary>
        /// arg0 fills {0}; e.g. arg0 2 with a template "Policy {0}" gives "Policy 2".
        /// </summary>
        public static string GetString_DlpPolicy_DefaultName(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpPolicy_DefaultName"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicy_DeletePolicyConfirmation(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_DeletePolicyConfirmation");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpPolicy_RemovingPolicyMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpPolicy_RemovingPolicyMessage");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_Dlp_Compliance_CategoryDescriptionDialog_Caption(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("Dlp_Compliance_CategoryDescriptionDialog_Caption"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}; the history record's body text is built with this one value only.
        /// </summary>
        public static string GetString_DlpIncidents_ArchivedHistoryRecordBody(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_ArchivedHistoryRecordBody"), arg0);
        }
    

        /// <summary>
        /// Plain text; the InvalidData variant below is a separate key.
        /// </summary>
        public static string GetString_Common_NavigateAwayFromUnsavedPaneText(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_NavigateAwayFromUnsavedPaneText");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Common_NavigateAwayFromUnsavedPaneWithInvalidDataText(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_NavigateAwayFromUnsavedPaneWithInvalidDataText");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentBackup_DoCancelIncidentsBackup(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentBackup_DoCancelIncidentsBackup");
        }

        /// <summary>
        /// arg0 fills {0}; a count passed as an int shows in plain digits.
        /// </summary>
        public static string GetString_DlpIncidentBackup_FailedToProcessIncidentsCount(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_FailedToProcessIncidentsCount"), arg0);
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}; e.g. 8 and 10 into "{0} of {1}" gives "8 of 10".
        /// </summary>
        public static string GetString_DlpIncidentBackup_OveralSuccessfullyBackedUp(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_OveralSuccessfullyBackedUp"), arg0, arg1);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidentBackup_SkippedArchivedIncidentsCount(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_SkippedArchivedIncidentsCount"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidentBackup_SkippedInProgressIncidentsCount(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_SkippedInProgressIncidentsCount"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidentBackup_SkippedIncidentsCount(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_SkippedIncidentsCount"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}; the four Skipped keys are separate texts.
        /// </summary>
        public static string GetString_DlpIncidentBackup_SkippedNewIncidentsCount(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_SkippedNewIncidentsCount"), arg0);
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}.
        /// </summary>
        public static string GetString_DlpIncidentBackup_WaitForIncidentsBackup(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentBackup_WaitForIncidentsBackup"), arg0, arg1);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentDetails_ClipboardHistoryHeader(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentDetails_ClipboardHistoryHeader");
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}; a DateTime argument would follow the current
        /// culture's format.
        /// </summary>
        public static string GetString_DlpIncidentDetails_CreationHistoryRecord(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentDetails_CreationHistoryRecord"), arg0, arg1);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentFilter_IncidentNumberIsIncorrect(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentFilter_IncidentNumberIsIncorrect");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentRestore_DoCancelIncidentsRestore(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentRestore_DoCancelIncidentsRestore");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidentRestore_FailedToProcessIncidentsCount(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentRestore_FailedToProcessIncidentsCount"), arg0);
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}.
        /// </summary>
        public static string GetString_DlpIncidentRestore_OveralSuccessfullyRestored(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentRestore_OveralSuccessfullyRestored"), arg0, arg1);
        }

        /// <summary>
        /// Plain text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_DlpIncidentRestore_PrepearingForIncidentsRestore(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentRestore_PrepearingForIncidentsRestore");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidentRestore_SkippedPreviouslyRestored(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentRestore_SkippedPreviouslyRestored"), arg0);
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}.
        /// </summary>
        public static string GetString_DlpIncidentRestore_WaitForIncidentsRestore(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentRestore_WaitForIncidentsRestore"), arg0, arg1);
        }

        /// <summary>
        /// Plain text; the nine DlpIncident_ field labels that start here are all plain.
        /// </summary>
        public static string GetString_DlpIncident_Action(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_Action");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_ArchivedSubStatus(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_ArchivedSubStatus");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_CategoryName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_CategoryName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_DetectedRowsCount(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_DetectedRowsCount");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_DetectionTime(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_DetectionTime");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_IncidentId(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_IncidentId");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_PolicyName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_PolicyName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_Severity(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_Severity");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncident_Status(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncident_Status");
        }

        /// <summary>
        /// Plain text, returned as stored, separators included.
        /// </summary>
        public static string GetString_DlpIncidentsBackup_ArchiveFileFilter(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsBackup_ArchiveFileFilter");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentsBackup_ArchiveFilePathNotSpecified(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsBackup_ArchiveFilePathNotSpecified");
        }

        /// <summary>
        /// Plain text; the restore wizard title is a separate key.
        /// </summary>
        public static string GetString_DlpIncidentsBackup_BackupWizardTitle(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsBackup_BackupWizardTitle");
        }

        /// <summary>
        /// Plain text; the key is matched exactly as written.
        /// </summary>
        public static string GetString_DlpIncidentsBackup_FromDataShouldBeBeforeToDate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsBackup_FromDataShouldBeBeforeToDate");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidentsBackup_NumberOfIncidentsWarning(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidentsBackup_NumberOfIncidentsWarning"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentsBackup_RestoreWizardTitle(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsBackup_RestoreWizardTitle");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentsDefaultFilters_ByThisCategory(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsDefaultFilters_ByThisCategory");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidentsDefaultFilters_ByThisPolicy(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidentsDefaultFilters_ByThisPolicy");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_AttachedObjectNotFound(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_AttachedObjectNotFound");
        }

        /// <summary>
        /// arg0, arg1 and arg2 fill {0}, {1} and {2}; all three must be passed, even when the
        /// template leaves one out.
        /// </summary>
        public static string GetString_DlpIncidents_BriefStatistics(this IResourceProvider resourceProvider, object arg0, object arg1, object arg2)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_BriefStatistics"), arg0, arg1, arg2);
        }

        /// <summary>
        /// Plain text; the variant for selected incidents below takes a count.
        /// </summary>
        public static string GetString_DlpIncidents_ChangeStatusForAllIncidentsConfirmationQuestion(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_ChangeStatusForAllIncidentsConfirmationQuestion");
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidents_ChangeStatusForSelectedIncidentsConfirmationQuestion(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_ChangeStatusForSelectedIncidentsConfirmationQuestion"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}.
        /// </summary>
        public static string GetString_DlpIncidents_CommentTextIsTooLong(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_CommentTextIsTooLong"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_DeleteArchivedConfirmation(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_DeleteArchivedConfirmation");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_DeletingArchived(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_DeletingArchived");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_DetectionContexts(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_DetectionContexts");
        }

        /// <summary>
        /// arg0 fills {0} and arg1 fills {1}.
        /// </summary>
        public static string GetString_DlpIncidents_HistoryRecordHeader(this IResourceProvider resourceProvider, object arg0, object arg1)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_HistoryRecordHeader"), arg0, arg1);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_IncidentDetailsFormTitle(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_IncidentDetailsFormTitle");
        }

        /// <summary>
        /// arg0 fills {0}; a separate key from CommentTextIsTooLong.
        /// </summary>
        public static string GetString_DlpIncidents_StatusChangeCommentTextIsTooLong(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_StatusChangeCommentTextIsTooLong"), arg0);
        }

        /// <summary>
        /// arg0 fills {0}; it takes one value, not a pair.
        /// </summary>
        public static string GetString_DlpIncidents_StatusChangedHistoryRecordBody(this IResourceProvider resourceProvider, object arg0)
        {
            return string.Format(resourceProvider.GetString("DlpIncidents_StatusChangedHistoryRecordBody"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_StatusUpdateDialogCaption(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_StatusUpdateDialogCaption");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpIncidents_UpdatingIncident(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpIncidents_UpdatingIncident");
        }
    

        /// <summary>
        /// Plain text; Back, Next and Finish each have their own key.
        /// </summary>
        public static string GetString_Common_Back(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Back");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Common_Next(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Next");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Common_Finish(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Finish");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_ActiveDirectory_ObjectResolving(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("ActiveDirectory_ObjectResolving");
        }

        /// <summary>
        /// Plain text; No below is its pair.
        /// </summary>
        public static string GetString_Common_Yes(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_Yes");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Common_No(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Common_No");
        }

        /// <summary>
        /// Plain text; unlike Report_QuickReportName, it takes no argument.
        /// </summary>
        public static string GetString_DlpReport_FastReportName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReport_FastReportName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_AllDlpIncidentStatuses(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_AllDlpIncidentStatuses");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_ChooseStatusesDialogCaption(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_ChooseStatusesDialogCaption");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_EmptySelectionErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_EmptySelectionErrorMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_ReportTypeColumn(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_ReportTypeColumn");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_TasksReportTypeColumn(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_TasksReportTypeColumn");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_CreationDate(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_CreationDate");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_IsEnabled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_IsEnabled");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_NewTaskName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_NewTaskName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_NextStartTime(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_NextStartTime");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_ReportName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_ReportName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_ReportPeriod(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_ReportPeriod");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_ScheduleType(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_ScheduleType");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_TaskEnterUniqueName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_TaskEnterUniqueName");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_TaskName(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_TaskName");
        }

        /// <summary>
        /// Plain text; one of four report-settings captions.
        /// </summary>
        public static string GetString_DlpReports_DetailedIncidentReportSettings(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_DetailedIncidentReportSettings");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_UsersStatisticsReportSettings(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_UsersStatisticsReportSettings");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_KpiReportSettings(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_KpiReportSettings");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_PoliciesStatisticsReportSettings(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_PoliciesStatisticsReportSettings");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_IncidentSortedProperties(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_IncidentSortedProperties");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_UserSortedProperties(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_UserSortedProperties");
        }

        /// <summary>
        /// Plain text; SelectedCategories below is its pair.
        /// </summary>
        public static string GetString_DlpReports_AllCategoriesIncludingRemoved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_AllCategoriesIncludingRemoved");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_SelectedCategories(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_SelectedCategories");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_AllPoliciesAndCategoriesIncludingRemoved(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_AllPoliciesAndCategoriesIncludingRemoved");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpReports_SelectedPoliciesAndCategories(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpReports_SelectedPoliciesAndCategories");
        }

        /// <summary>
        /// Plain text, returned with any separators it holds.
        /// </summary>
        public static string GetString_Reports_FileDialogReportFilterMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_FileDialogReportFilterMessage");
        }

        /// <summary>
        /// Plain text; unlike the report removal question, it takes no argument.
        /// </summary>
        public static string GetString_Reports_TaskRemoveQuestionMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_TaskRemoveQuestionMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_TaskRemovingMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_TaskRemovingMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Reports_TaskSettings(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Reports_TaskSettings");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_SelectCategoriesErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_SelectCategoriesErrorMessage");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_DlpCategoriesAndPolicies_SelectCategoriesAndPoliciesErrorMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpCategoriesAndPolicies_SelectCategoriesAndPoliciesErrorMessage");
        }

        /// <summary>
        /// Plain text; the Dlp key texts are separate from FirstKey and AdditionalKey.
        /// </summary>
        public static string GetString_Licensing_DlpFirstKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_DlpFirstKey");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Licensing_DlpAdditionalKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_DlpAdditionalKey");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Licensing_FirstKey(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_FirstKey");
        }

        /// <summary>
        /// Plain text, returned as stored.
        /// </summary>
        public static string GetString_Licensing_KeyFileFilter(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_KeyFileFilter");
        }

        /// <summary>
        /// arg0, a string, fills {0}.
        /// </summary>
        public static string GetString_Licensing_KeyNotInstalled(this IResourceProvider resourceProvider, string arg0)
        {
            return string.Format(resourceProvider.GetString("Licensing_KeyNotInstalled"), arg0);
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_Licensing_RemoveKeyQuestion(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_RemoveKeyQuestion");
        }

        /// <summary>
        /// Plain text; the object-picker texts are all plain.
        /// </summary>
        public static string GetString_AdObjectPicker_Caption(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AdObjectPicker_Caption");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_AdObjectPicker_NamePrompt(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AdObjectPicker_NamePrompt");
        }

        /// <summary>
        /// Plain text.
        /// </summary>
        public static string GetString_AdObjectPicker_Find(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("AdObjectPicker_Find");
        }
    }
}
