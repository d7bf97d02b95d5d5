/*
 * Creates subsets through a SubsetInstantiator whose storage either holds one given object or
 * reports the subset unavailable, and checks which default values come out with and without a
 * DefaultSubsetsProvider preset. One SubsetTypeManager serves as the type manager and, cast to
 * IObjectCreator, also creates the presets and the stored objects, so every object comes from the
 * same type source. A third test builds the notification list defaults through their provider and
 * checks the template names, flags and numbers that the preset fills in.
 */
using System;
using System.Collections.Generic;
using Configuration.SecurityForExchange.Antispam.Engine;
using Configuration.SecurityForExchange.Notifications;
using Enterprise.Configuration;
using Enterprise.Configuration.Loader;
using Enterprise.Configuration.Storage;
using Enterprise.Configuration.Subsets.Dlp.Dashboard;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Building the default value of a subset: the product's preset defaults first, then the defaults that the subset
    /// interfaces declare; and loading a subset that its storage does not hold.
    /// </summary>
    public sealed class DefaultSubsetsTests
    {
        /// <summary>
        /// Shared by every instantiator and creator in this class, so the objects they exchange
        /// come from one type manager.
        /// </summary>
        private readonly SubsetTypeManager _typeManager = new SubsetTypeManager();

        [Fact]
        public void WithoutAPresetASubsetGetsTheDefaultsItsPropertiesDeclareAndEmptyValuesElsewhere()
        {
            // The storage holds null, so every load reports the subset unavailable, and no preset
            // provider is set.
            var instantiator = new SubsetInstantiator(new StorageFactory(null), _typeManager);

            var dnsListItem = (IDnsListItem)instantiator.CreateDefaultSubset(typeof(IDnsListItem));
            var chart = (IDlpCategoriesIncludedInIncidentsChart)instantiator.CreateDefaultSubset(typeof(IDlpCategoriesIncludedInIncidentsChart));

            // Weight comes out as 1 and IsAllCategoriesSelected as true, the values the interfaces
            // declare, while Zone is an empty string and IncludedCategories an empty collection
            // rather than null.
            Assert.Equal(1, dnsListItem.Weight);
            Assert.Equal(string.Empty, dnsListItem.Zone);
            Assert.True(chart.IsAllCategoriesSelected);
            Assert.Empty(chart.IncludedCategories);
        }

        [Fact]
        public void APresetDefaultIsGivenAsACopyThatChangesDoNotReachAndStoredSubsetsWinOverDefaults()
        {
            // The preset is made by the type manager, so it has the same shape as any other subset
            // object; the single category added below is what marks it.
            var preset = ((IObjectCreator)_typeManager).CreateObject<IDlpCategoriesIncludedInIncidentsChart>();
            preset.IncludedCategories.Add(Guid.Empty);
            // The provider is set through an initializer, so it is already in place before the
            // first CreateDefaultSubset call.
            var instantiator = new SubsetInstantiator(new StorageFactory(null), _typeManager)
            {
                DefaultSubsetsProvider = new DefaultSubsetsProvider(_typeManager, preset),
            };

            var first = (IDlpCategoriesIncludedInIncidentsChart)instantiator.CreateDefaultSubset(typeof(IDlpCategoriesIncludedInIncidentsChart));
            // Only the first copy is changed; the second is created afterwards to show whether
            // that change reached the preset.
            first.IncludedCategories.Add(Guid.NewGuid());
            var second = (IDlpCategoriesIncludedInIncidentsChart)instantiator.CreateDefaultSubset(typeof(IDlpCategoriesIncludedInIncidentsChart));

            Assert.NotSame(preset, first);
            // The second copy still holds only the preset's single category, so every call hands
            // out a fresh copy and the category added to the first copy never reaches the preset.
            Assert.Equal(new[] { Guid.Empty }, second.IncludedCategories);
            // The preset's own value is used here, not the declared default of true seen without a
            // preset.
            Assert.False(second.IsAllCategoriesSelected);

            var stored = ((IObjectCreator)_typeManager).CreateObject<IDnsListItem>();
            stored.Weight = 42;
            // A subset found in storage is returned as the same object, with Weight still 42 and
            // no default laid over it.
            Assert.Same(stored, new SubsetInstantiator(new StorageFactory(stored), _typeManager).LoadSubset(typeof(IDnsListItem)));
            // When the storage reports the subset unavailable, LoadSubset falls back to the
            // declared default, so Weight is 1.
            Assert.Equal(1, ((IDnsListItem)new SubsetInstantiator(new StorageFactory(null), _typeManager).LoadSubset(typeof(IDnsListItem))).Weight);
        }

        [Fact]
        public void NotificationPresetFillsEveryProcessedMailNotificationAndTheLicenseAndDeliveryDefaults()
        {
            // Build returns the full notification list with every processed mail kind already
            // filled in from the preset.
            INotificationListSubset3 notifications = new NotificationListSubset3DefaultValuesProvider(_typeManager, new TestStrings("")).Build();

            Assert.True(notifications.InfectedEmailNotificationSettings.DoSaveToEventLog);
            Assert.Equal("Antivirus_Notification_AdministratorNotificationSubjectTemplate", notifications.InfectedEmailNotificationSettings.SenderEmailMessageSettings.SubjectTemplate);
            Assert.Equal("Antivirus_Notification_GeneralNotificationSubjectTemplate", notifications.InfectedEmailNotificationSettings.AdditionalAddressesEmailMessageSettings.SubjectTemplate);
            Assert.Equal("Antivirus_Notification_RecepientInfectedObjectNotificationBodyTemplate", notifications.InfectedEmailNotificationSettings.ReceiversEmailMessageSettings.BodyTemplate);
            Assert.Equal("Antivirus_Notification_SenderCorruptedObjectNotificationBodyTemplate", notifications.CorruptedEmailNotificationSettings.SenderEmailMessageSettings.BodyTemplate);
            Assert.Equal("Antivirus_Notification_AdministratorProtectedObjectNotificationBodyTemplate", notifications.ProtectedEmailNotificationSettings.AdministratorEmailMessageSettings.BodyTemplate);
            Assert.Equal("AttachmentFiltering_Notification_SenderAndReceiverNotificationSubjectTemplate", notifications.AttachmentFilteringEmailNotificationSettings.ReceiversEmailMessageSettings.SubjectTemplate);
            Assert.Equal("AttachmentFiltering_Notification_GeneralNotificationBodyTemplate", notifications.AttachmentFilteringEmailNotificationSettings.AdministratorEmailMessageSettings.BodyTemplate);
            // The license warning period comes out as 15 days, and administrators are notified.
            Assert.Equal(15, notifications.LicenseNotificationsSettings.ExpirationDays);
            Assert.True(notifications.LicenseNotificationsSettings.DoSendToAdministrator);
            Assert.True(notifications.BasesNotificationsSettings.DoSendToAdministrator);
            // Bases notifications go to the administrator but are not saved to the event log,
            // unlike infected mail notifications.
            Assert.False(notifications.BasesNotificationsSettings.DoSaveToEventLog);
            Assert.True(notifications.SendNotificationsToInternalUsersOnly);
        }

        /// <summary>
        /// One object acts as both the factory and the storage, so every subset type gets this same
        /// storage and the same single stored object.
        /// </summary>
        private sealed class StorageFactory : ISubsetTypeUnawareStorageFactory, ISubsetStorage
        {
            private readonly object _storedSubset;

            public StorageFactory(object storedSubset)
            {
                _storedSubset = storedSubset;
            }

            /// <summary>
            /// The settings type is ignored, so a stored object of any type is offered for whatever
            /// subset is asked for.
            /// </summary>
            public ISubsetStorage CreateSubsetStorage(Type settingsType)
            {
                return this;
            }

            public SubsetLoadingResult Load()
            {
                // Null means nothing is stored and yields SubsetIsUnavailable; anything else is
                // wrapped as the loaded subset.
                return _storedSubset == null ? SubsetLoadingResult.SubsetIsUnavailable : new SubsetLoadingResult(_storedSubset);
            }

            public void Save(object settings)
            {
                // Saving is not supported, so any write attempted during these tests fails with an
                // exception.
                throw new NotSupportedException();
            }

            public Type SettingsType
            {
                get { throw new NotSupportedException(); }
            }
        }
    }
}
