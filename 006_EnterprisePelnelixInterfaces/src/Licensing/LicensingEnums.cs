namespace Enterprise.Pelnelix.Interfaces.Licensing
{
    /// <summary>
    /// Gets product's level of functioning according to license status
    /// </summary>
    public enum FunctionalityLevel
    {
        /// <summary>
        /// The numbers are explicit and serializable status types store this value, so renumbering
        /// changes the meaning of data already serialized. default(FunctionalityLevel) is
        /// FullFunctionality, so a field never assigned reads as full functionality.
        /// </summary>
        FullFunctionality = 0,
        FunctionWithoutUpdates = 1,
        /// <summary>
        /// NoFeatures (2) is numbered below OnlyUpdates (3) even though OnlyUpdates allows more, so
        /// higher numbers do not mean more capability.
        /// </summary>
        NoFeatures = 2,
        /// <summary>
        /// Produced only when updates are allowed but the product is not functional.
        /// </summary>
        OnlyUpdates = 3
    }

    /// <summary>
    /// Defines invalidity reasons.
    /// </summary>
    public enum InvalidityReason
    {
        /// <summary>
        /// No license key.
        /// </summary>
        NoLicenseKey = 0,

        /// <summary>
        /// License key is valid.
        /// </summary>
        Valid = 1,

        /// <summary>
        /// License key is expired.
        /// </summary>
        Expired = 2,

        /// <summary>
        /// License key is corrupted.
        /// </summary>
        Corrupted = 3,

        /// <summary>
        /// License key is not signed.
        /// </summary>
        NotSigned = 4,

        /// <summary>
        /// License key is relevant to other product.
        /// </summary>
        WrongProduct = 5,

        /// <summary>
        /// License key is black listed.
        /// </summary>
        BlackListed = 6,

        /// <summary>
        /// License key contains information about update version which is greater than effective version of product.
        /// </summary>
        IllegalUpdate = 7,

        /// <summary>
        /// License key contains information about update version which is not equals to effective version of product.
        /// </summary>
        InconsistentUpdate = 8,

        /// <summary>
        /// Key creation time not pass actual state validation
        /// </summary>
        KeyCreationDateInvalid = 9,

        /// <summary>
        /// Trial key already used
        /// </summary>
        TrialAlreadyInUse = 10,

        /// <summary>
        /// One of users black lists are corrupted or disappeared 
        /// </summary>
        InvalidBlacklist = 11,

        /// <summary>
        /// Key is not of allowed type to be used as reserved
        /// </summary>
        CantBeUsedAsReserved = 12,

        /// <summary>
        /// Key install time not pass hardcoded last validation
        /// </summary>
        KeyInstallDateInvalid = 13,

        /// <summary>
        /// Trial period which granted by expiration date has come to its end.  
        /// </summary>
        TrialPeriodIsOver = 14,

        /// <summary>
        /// Commercial key has been installed, hence can't continue to use the trial one. 
        /// </summary>
        ConflictsWithCommercial = 15,

        /// <summary>
        /// Active key is valid, but can't be used due to the reserved, that was expired when became active.
        /// </summary>
        ExpiredAsReserve = 16,

        /// <summary>
        /// Subscription key that was installed as reserve license which was expired, when become active.
        /// </summary>
        SubscriptionAsReserved = 17,

        /// <summary>
        /// Status means that subscription has expired and product is in grace period.
        /// </summary>
        GracePeriod = 18,

        /// <summary>
        /// Subscription status means that subscription can be locally suspended or cancelled.
        /// </summary>
        Suspended = 19,

        /// <summary>
        /// Current active count is exceed, multi license only.
        /// </summary>
        LicenseCountExceeded = 20,

        /// <summary>
        /// Means that current license is valid only to be migrated from one license account to another - active license can not be used without this action..
        /// </summary>
        LicenseOnlyForMigration = 21,

        /// <summary>
        /// No active key to check reserved keys.
        /// </summary>
        NoActiveKey = 22,

        /// <summary>
        /// Means that black list is still valid, but subscription has expired so asking for new one isn't possible.
        /// </summary>
        BlackListGrace = 23,

        /// <summary>
        /// Means that CL went to downgrade mode due to require of lk update.
        /// </summary>
        DowngradeMode = 24,

        /// <summary>
        /// The ADDREF from wholesaler to some existing license key doesn't have FNF inside, but original lk has
        /// </summary>
        ProductInconsistent = 25,
    }

    /// <summary>
    /// Defines type of license keys.
    /// </summary>
    public enum LicenseKeyType
    {
        /// <summary>
        /// Absent type is special value and indicates absence of information of key type.
        /// </summary>
        Absent = 0,

        /// <summary>
        /// The key type of beta license
        /// </summary>
        Beta = 1,

        /// <summary>
        /// The key type of trial license
        /// </summary>
        Trial = 2,

        /// <summary>
        /// The key type of test license
        /// </summary>
        Test = 3,

        /// <summary>
        /// The key type of oem license
        /// </summary>
        Oem = 4,

        /// <summary>
        /// The key type of commercial license
        /// </summary>
        Commercial = 5,

        /// <summary>
        /// The key type of subscription license
        /// </summary>
        Subscription = 6,

        /// <summary>
        /// The key type of subscription protection license
        /// </summary>
        SubscriptionProtection = 7,

        /// <summary>
        /// The key type of free license
        /// </summary>
        Free = 8
    }

    /// <summary>
    /// Thin form of licensing status codes. Represents status code of license operation.
    /// </summary>
    public enum LicenseOperationStatus
    {
        /// <summary>
        /// Operation fail.
        /// </summary>
        OperationFail = 0,

        /// <summary>
        /// Informational message.
        /// </summary>
        OperationInformational = 1,

        /// <summary>
        /// Operation success.
        /// </summary>
        OperationSuccess = 2,

        /// <summary>
        /// Warning message when operation is success as well.
        /// </summary>
        OperationWarning = 3,
    }

    /// <summary>
    /// Represents license operation status codes.
    /// </summary>
    public enum LicenseOperationStatusCode
    {
        /// <summary>
        /// Operation succeeded.
        /// </summary>
        Success = 0,

        /// <summary>
        /// Unknown error.
        /// </summary>
        UnknownError = 1,

        /// <summary>
        /// License expired.
        /// </summary>
        LicenseExpired = 2,

        /// <summary>
        /// Wrong product.
        /// </summary>
        WrongProduct = 3,

        /// <summary>
        /// Blacklisted.
        /// </summary>
        Blacklisted = 4,

        /// <summary>
        /// Key expired before update.
        /// </summary>
        KeyExpiredBeforeUpdate = 5,

        /// <summary>
        /// Inconsistent update.
        /// </summary>
        InconsistentUpdate = 6,

        /// <summary>
        /// Key creation date invalid.
        /// </summary>
        KeyCreationDateInvalid = 7,

        /// <summary>
        /// Trial already in use.
        /// </summary>
        TrialAlreadyInUse = 8,

        /// <summary>
        /// Can't install expired reserve key.
        /// </summary>
        CantRegExpiredReserveKey = 9,

        /// <summary>
        /// Can't be used as reserved.
        /// </summary>
        CantBeUsedAsReserved = 10,

        /// <summary>
        /// Can't register beta key for release.
        /// </summary>
        CantRegBetaKeyForRelease = 11,

        /// <summary>
        /// Can't register non beta key for beta.
        /// </summary>
        CantRegNonBetaKeyForBeta = 12,

        /// <summary>
        /// Can't register expired non commercial key.
        /// </summary>
        CantRegExpiredNonCommercialKey = 13,

        /// <summary>
        /// Can't register non valid reserve key.
        /// </summary>
        CantRegNonvalidReserveKey = 14,

        /// <summary>
        /// Can't install second trial license.
        /// </summary>
        CantInstallSecondTrial = 15,

        /// <summary>
        /// Conflicts with commercial.
        /// </summary>
        ConflictsWithCommercial = 16,

        /// <summary>
        /// Can't replace valid key with expired one.
        /// </summary>
        CantReplaceValidKeyWithExpired = 17,

        /// <summary>
        /// Can't register reserve key expired before active one.
        /// </summary>
        CantRegReserveKeyExpiredBeforeActive = 18,

        /// <summary>
        /// Key install date invalid.
        /// </summary>
        KeyInstallDateInvalid = 19,

        /// <summary>
        /// Trial period is over.
        /// </summary>
        TrialPeriodIsOver = 20,

        /// <summary>
        /// Expired as reserve.
        /// </summary>
        ExpiredAsReserve = 21,

        /// <summary>
        /// Secure data corrupt
        /// </summary>
        SecureDataCorrupt = 22,

        /// <summary>
        /// Write data failed.
        /// </summary>
        WriteSecureData = 23,

        /// <summary>
        /// Read secure data failed.
        /// </summary>
        ReadSecureData = 24,

        /// <summary>
        /// Black list corrupted.
        /// </summary>
        BlacklistCorrupted = 25,

        /// <summary>
        /// Key corrupted.
        /// </summary>
        KeyIsCorrupted = 26,

        /// <summary>
        /// Sign error.
        /// </summary>
        SignError = 27,

        /// <summary>
        /// Not signed.
        /// </summary>
        NotSigned = 28,

        /// <summary>
        /// No active key.
        /// </summary>
        NoActiveKey = 29,

        /// <summary>
        /// No reserve key.
        /// </summary>
        NoReserveKey = 30,

        /// <summary>
        /// Can't install subscription as reserver.
        /// </summary>
        CantInstallSubscriptionAsReserve = 31,

        /// <summary>
        /// Key invalid.
        /// </summary>
        KeyIsInvalid = 32,

        /// <summary>
        /// File time to system time conversion error.
        /// </summary>
        GetDateError = 33,

        /// <summary>
        /// Activation code doesn't match with one passed to activation service, 
        /// or machine is banned for that activation service,
        /// </summary>
        ActivationCodeDoesNotMatch = 34,

        /// <summary>
        /// License use for migration purpose, transparent, usual but not allowed at this time, to be removed.
        /// </summary>
        LicenseForMigration = 35,

        /// <summary>
        /// Can't find CA, CRL or signature.
        /// </summary>
        GetTrustedCa = 36,

        /// <summary>
        /// Reserved code activation is in progress.
        /// </summary>
        ReservedCodeActivationInProgress = 37,

        /// <summary>
        /// Its forced to install any key that should be common case for all valid reasons to install any valid key.
        /// </summary>
        TrialPeriodForced = 38,

        /// <summary>
        /// Allows honestly tell user reason why fresh trial key is invalid.
        /// </summary>
        TrialPeriodIsOverDueToCommercialInstalled = 39,

        /// <summary>
        /// Means that its impossible to use key in downgrade mode due to key update needed.
        /// </summary>
        CantRegKeyInDowngradeModeAsReserve = 40,

        /// <summary>
        /// Means that its impossible to use key in grace period.
        /// </summary>
        CantRegKeyInGracePeriodAsReserve = 41,

        /// <summary>
        /// Cannot resolve proxy host
        /// </summary>
        CouldNotResolveProxy = 42,

        /// <summary>
        /// Timeout exceed.
        /// </summary>
        OperationTimedOut = 43,

        /// <summary>
        /// What ever difficulties in our local or proxy network, never mind, reasonable to repeat later.
        /// </summary>
        CouldNotConnect = 44,

        /// <summary>
        /// License not found on server.
        /// </summary>
        LicenseNotFoundOnServer = 45,

        /// <summary>
        /// Activation code is blocked.
        /// </summary>
        ActivationCodeBlocked = 46,

        /// <summary>
        /// Activation code doesn't reference to this product.
        /// </summary>
        InvalidActivationCode = 47,

        /// <summary>
        /// Unable to validate the activation code hasn't started yet or ended.
        /// </summary>
        ActivationPeriodExpired = 48,

        /// <summary>
        /// No more attempts for this activation code.
        /// </summary>
        ActivationAttemptsExhausted = 49,

        /// <summary>
        /// Service is not ready to provide more keys. 
        /// </summary>
        RenewalKeyUnavailable = 50,

        /// <summary>
        /// Activation count for given machine is exceeded.
        /// </summary>
        ActivationCountLimitIsReached = 51,

        /// <summary>
        /// Machine time is not synchronized.
        /// </summary>
        MachineTimeIsNotSynchronized = 52,

        /// <summary>
        /// Subscription was expired
        /// </summary>
        SubscriptionExpired = 53,

        /// <summary>
        /// Subscription can be locally suspended or cancelled.
        /// </summary>
        SubscriptionIsNotActive = 54,

        /// <summary>
        /// The Activation service is under the maintenance.
        /// </summary>
        ServiceIsUnderMaintenance = 55,

        /// <summary>
        /// The License with trial condition is already activated.
        /// </summary>
        TrialLicenseAlreadyActivated = 56,

        /// <summary>
        /// Activation code requires LA server v1.
        /// </summary>
        ServerV1Required = 57
    }

    /// <summary>
    /// Represents exiration types.
    /// </summary>
    public enum SubscriptionExpirationType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Undefined.
        /// </summary>
        Undefined = 1,

        /// <summary>
        /// No end date.
        /// </summary>
        Unlimited = 2,

        /// <summary>
        /// Just end date.
        /// </summary>
        Limited = 3,

        /// <summary>
        /// Suspended.
        /// </summary>
        Suspended = 4
    }

    /// <summary>
    /// Represents subscription states.
    /// </summary>
    public enum SubscriptionState
    {
        /// <summary>
        /// State is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Active.
        /// </summary>
        Active = 1,

        /// <summary>
        /// Paused.
        /// </summary>
        Paused = 2,

        /// <summary>
        /// Soft cancelled.
        /// </summary>
        SoftCancelled = 3,

        /// <summary>
        /// Hard cancelled.
        /// </summary>
        HardCancelled = 4
    }

    /// <summary>
    ///Represents reasons of subscription state.
    /// </summary>
    public enum SubscriptionStateReason
    {
        /// <summary>
        /// State reason is undefined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Provider initiated.
        /// </summary>
        ProviderInitiated = 1,

        /// <summary>
        /// Credit/Debit card authentication failed.
        /// </summary>
        CreditCardAuthFailed = 2,

        /// <summary>
        /// Customer initiated.
        /// </summary>
        CustomerInitiated = 3,

        /// <summary>
        /// Credit/Debit card authentication success.
        /// </summary>
        CreditCardAuthSuccess = 4
    }

    /// <summary>
    /// Describes well-known app info id.
    /// </summary>
    public enum WellKnownAppInfoId
    {
        /// <summary>
        /// RENVILIA app info identifier.
        /// </summary>
        RenviliaAppInfoId = 1168,

        /// <summary>
        /// KSH app info identifier.
        /// </summary>
        KshAppInfoId = 1434,

        /// <summary>
        /// KS365 app info identifier.
        /// </summary>
        Ks365AppInfoId = 1947
    }
}
