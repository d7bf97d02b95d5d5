namespace Enterprise.Common.Localizing
{
    /// <summary>
    /// Typed accessors of the product's string resources, one per resource name.
    /// </summary>
    public static class EnterpriseResourcesStringsResourceProviderHelper
    {
        public static string GetString_DlpDashboard_DlpModuleErrorType_DatabaseConnection(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_DatabaseConnection");
        }

        public static string GetString_DlpDashboard_DlpModuleErrorType_NotInstalled(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_NotInstalled");
        }

        public static string GetString_DlpDashboard_DlpModuleErrorType_Scanning(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_Scanning");
        }

        public static string GetString_DlpDashboard_DlpModuleErrorType_ServerUnavailable(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_ServerUnavailable");
        }

        public static string GetString_DlpDashboard_DlpModuleErrorType_License(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("DlpDashboard_DlpModuleErrorType_License");
        }

        public static string GetString_Licensing_EmptyLicenseOwner(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_EmptyLicenseOwner");
        }

        public static string GetString_Licensing_EmptyLicenseNumber(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Licensing_EmptyLicenseNumber");
        }
    
        public static string GetString_Error_OperationAccessDeniedMessage(this IResourceProvider resourceProvider)
        {
            return resourceProvider.GetString("Error_OperationAccessDeniedMessage");
        }
    }
}
