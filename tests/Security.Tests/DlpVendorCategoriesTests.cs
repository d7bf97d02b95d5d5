/*
 * Checks reading vendor DLP categories from the update description file in a DLP bases folder.
 * Each test works in its own temporary folder, made in the constructor and deleted with its
 * contents in Dispose. A test writes dlpupdatedescription.xml there, DlpUpdateDescriptionProvider
 * deserializes it with the stored serializers, and DlpVendorCategoriesConfigurationReader turns it
 * into the configuration's category list.
 */
using System;
using System.IO;
using System.Linq;
using Enterprise.Common.XmlSerialization;
using Enterprise.Configuration;
using Enterprise.Configuration.Subsets.Dlp;
using Enterprise.Configuration.Subsets.Dlp.Updates;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Reading the DLP vendor categories from the update description in the DLP bases folder.
    /// </summary>
    public sealed class DlpVendorCategoriesTests : IDisposable
    {
        /// <summary>
        /// The same ids appear in UpdateDescriptionXml, for the category and its subcategory.
        /// </summary>
        private static readonly Guid FinanceId = new Guid("11111111-1111-1111-1111-111111111111");
        private static readonly Guid CardsId = new Guid("22222222-2222-2222-2222-222222222222");

        /// <summary>
        /// A new Guid in the name keeps tests that run at the same time from sharing a folder.
        /// </summary>
        private readonly string _basesFolder = Path.Combine(Path.GetTempPath(), "dlp-bases-" + Guid.NewGuid().ToString("N"));

        public DlpVendorCategoriesTests()
        {
            Directory.CreateDirectory(_basesFolder);
        }

        public void Dispose()
        {
            // Passing true deletes the folder together with the file a test wrote into it.
            Directory.Delete(_basesFolder, true);
        }

        [Fact]
        public void TheUpdateDescriptionBecomesTheGlobalCategoryListWithItsVersionSubcategoriesAndTexts()
        {
            File.WriteAllText(Path.Combine(_basesFolder, "dlpupdatedescription.xml"), UpdateDescriptionXml);
            var provider = new DlpUpdateDescriptionProvider(new StoredXmlSerializersProvider("StoredSerializers"), _basesFolder);

            // The reader builds its subsets with a new SubsetTypeManager.
            var categories = new DlpVendorCategoriesConfigurationReader(provider, new SubsetTypeManager()).ReadConfiguration();

            Assert.Equal(7, categories.Version);
            var finance = Assert.Single(categories.Items);
            Assert.Equal(FinanceId, finance.Id);
            // The descriptions keep their locales in file order.
            Assert.Equal(new[] { "en-US", "ru-RU" }, finance.Description.Select(description => description.LocaleId));
            Assert.Equal(CardsId, Assert.Single(finance.Subcategories).Id);
            // The XML has no module file names element, so this list is empty.
            Assert.Empty(provider.GetDlpUpdateDescription().ModuleFileNames);

            // Asked for "EN-us", the reader picks the en-US texts, so locale matching ignores
            // case.
            var localized = categories.Items.ToComplianceCategories("EN-us").Single();
            Assert.Equal("Finance", localized.Name);
            Assert.Equal("Financial data", localized.FullDescription);
            Assert.Equal("Payment cards", Assert.Single(localized.Subcategories).Name);
        }

        [Fact]
        public void WithoutAnUpdateDescriptionItsTextIsEmpty()
        {
            var provider = new DlpUpdateDescriptionProvider(new StoredXmlSerializersProvider("StoredSerializers"), _basesFolder);

            // With no file in the folder, the text accessor gives an empty string, while the full
            // read throws an IOException.
            Assert.Equal(string.Empty, provider.GetDlpUpdateDescriptionTextOrEmpty());
            Assert.ThrowsAny<IOException>(() => provider.GetDlpUpdateDescription());
        }

        /// <summary>
        /// Version 7, with one top category that has English and Russian texts and one subcategory
        /// that has only English texts and no subcategories of its own.
        /// </summary>
        private const string UpdateDescriptionXml = @"<?xml version=""1.0"" encoding=""utf-8""?>
<DlpUpdateDescription>
  <Version>7</Version>
  <Categories>
    <DlpUpdateableCategory>
      <Id>11111111-1111-1111-1111-111111111111</Id>
      <Description>
        <DlpUpdateableCategoryDescription><LocaleId>en-US</LocaleId><Name>Finance</Name><ShortDescription>Finance</ShortDescription><FullDescription>Financial data</FullDescription></DlpUpdateableCategoryDescription>
        <DlpUpdateableCategoryDescription><LocaleId>ru-RU</LocaleId><Name>Финансы</Name><ShortDescription>Финансы</ShortDescription><FullDescription>Финансовые данные</FullDescription></DlpUpdateableCategoryDescription>
      </Description>
      <Categories>
        <DlpUpdateableCategory>
          <Id>22222222-2222-2222-2222-222222222222</Id>
          <Description>
            <DlpUpdateableCategoryDescription><LocaleId>en-US</LocaleId><Name>Payment cards</Name><ShortDescription>Cards</ShortDescription><FullDescription>Payment card numbers</FullDescription></DlpUpdateableCategoryDescription>
          </Description>
          <Categories />
        </DlpUpdateableCategory>
      </Categories>
    </DlpUpdateableCategory>
  </Categories>
</DlpUpdateDescription>";
    }
}
