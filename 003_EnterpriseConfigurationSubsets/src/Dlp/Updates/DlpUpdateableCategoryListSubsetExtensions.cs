/*
 * Converts update data in two directions. DlpUpdateDescription DTOs are copied into a global
 * subset built with IObjectCreator, and subset categories become compliance categories in a given
 * culture. Both directions walk two levels, top categories and their subcategories, and copy the
 * Id and description fields. Collections reached by the loops must be non-null, or foreach throws
 * NullReferenceException.
 */
using System.Collections.Generic;
using System.Linq;
using Enterprise.Common.ExtensionAlgorithms;

namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    public static class DlpUpdateableCategoryListSubsetExtensions
    {
        /// <summary>
        /// The result is the same sequence as ToComplianceCategories. IEnumerable covariance lets
        /// the sequence be typed as IDlpCategory.
        /// </summary>
        public static IEnumerable<IDlpCategory> ToDlpCategories(this IEnumerable<IDlpSubcategorizedUpdateableCategory> dlpUpdateableCategories, string cultureName)
        {
            return dlpUpdateableCategories.ToComplianceCategories(cultureName);
        }

        /// <summary>
        /// Select is lazy. Nothing is converted until the result is enumerated, each enumeration
        /// builds new objects, and description lookup failures appear during enumeration rather
        /// than when this method is called.
        /// </summary>
        public static IEnumerable<DlpSubcategorizedComplianceCategory> ToComplianceCategories(this IEnumerable<IDlpSubcategorizedUpdateableCategory> dlpUpdateableCategories, string cultureName)
        {
            return dlpUpdateableCategories.Select(category =>
                {
                    // Copies Id from the category and text from the single description that
                    // matches the culture.
                    IDlpUpdateableCategoryDescription description = FindDescription(cultureName, category);
                    var dlpSubcategorizedComplianceCategory = new DlpSubcategorizedComplianceCategory(category.Id,
                                                                                                      description.Name,
                                                                                                      description.ShortDescription,
                                                                                                      description.FullDescription);

                    // Converts every subcategory the same way and adds it to the result's
                    // Subcategories.
                    foreach (IDlpUpdateableCategory subcategory in category.Subcategories)
                    {
                        IDlpUpdateableCategoryDescription subcategoryDescription = FindDescription(cultureName, subcategory);
                        var dlpComplianceCategory = new DlpComplianceCategory(subcategory.Id,
                                                                              subcategoryDescription.Name,
                                                                              subcategoryDescription.ShortDescription,
                                                                              subcategoryDescription.FullDescription);
                        dlpSubcategorizedComplianceCategory.Subcategories.Add(dlpComplianceCategory);
                    }
                    return dlpSubcategorizedComplianceCategory;
                });
        }

        /// <summary>
        /// Creates the subset, copies Version, then appends the converted categories to Items,
        /// which must be non-null after creation.
        /// </summary>
        public static IDlpGlobalUpdateableCategoryListSubset2 ToGlobalSubset(this DlpUpdateDescription dlpUpdateDescription, IObjectCreator objectCreator)
        {
            IDlpGlobalUpdateableCategoryListSubset2 updateableCategories = objectCreator.CreateObject<IDlpGlobalUpdateableCategoryListSubset2>();
            updateableCategories.Version = dlpUpdateDescription.Version;
            ConvertDlpUpdateableCategoriesToSubsetItems(dlpUpdateDescription.Categories, updateableCategories, objectCreator);
            return updateableCategories;
        }

        /// <summary>
        /// With two top categories that have three children each, Items gains two entries holding
        /// three subcategories apiece.
        /// </summary>
        private static void ConvertDlpUpdateableCategoriesToSubsetItems( IEnumerable<DlpUpdateableCategoryDto> categories,
                                                                         IDlpGlobalUpdateableCategoryListSubset2 subset, IObjectCreator objectCreator)
        {
            foreach (DlpUpdateableCategoryDto category in categories)
            {
                IDlpSubcategorizedUpdateableCategory subsetCategory = objectCreator.CreateObject<IDlpSubcategorizedUpdateableCategory>();
                FillDlpUpdateableCategory(category, subsetCategory, objectCreator);

                // Only this level of children is read, and each child becomes a plain
                // IDlpUpdateableCategory.
                foreach (DlpUpdateableCategoryDto subCategory in category.Categories)
                {
                    IDlpUpdateableCategory subsetSubCategory = objectCreator.CreateObject<IDlpUpdateableCategory>();
                    FillDlpUpdateableCategory(subCategory, subsetSubCategory, objectCreator);
                    subsetCategory.Subcategories.Add(subsetSubCategory);
                }
                subset.Items.Add(subsetCategory);
            }
        }

        /// <summary>
        /// Copies Id and then adds one new description object for each DTO description, in source
        /// order. Existing entries in Description are kept.
        /// </summary>
        private static void FillDlpUpdateableCategory(DlpUpdateableCategoryDto category, IDlpUpdateableCategory subsetCategory, IObjectCreator objectCreator)
        {
            subsetCategory.Id = category.Id;
            foreach (DlpUpdateableCategoryDescriptionDto description in category.Description)
            {
                IDlpUpdateableCategoryDescription subsetDescription = objectCreator.CreateObject<IDlpUpdateableCategoryDescription>();
                FillDlpUpdateableCategoryDescription(description, subsetDescription);
                subsetCategory.Description.Add(subsetDescription);
            }
        }

        private static void FillDlpUpdateableCategoryDescription(DlpUpdateableCategoryDescriptionDto description, IDlpUpdateableCategoryDescription subsetDescription)
        {
            subsetDescription.LocaleId = description.LocaleId;
            subsetDescription.Name = description.Name;
            subsetDescription.ShortDescription = description.ShortDescription;
            subsetDescription.FullDescription = description.FullDescription;
        }

        /// <summary>
        /// LINQ Single throws InvalidOperationException when no description matches, or when more
        /// than one does. With descriptions "en-US" and "de-DE" and the culture "en-US", the first
        /// one is returned.
        /// </summary>
        private static IDlpUpdateableCategoryDescription FindDescription(string cultureName, IDlpUpdateableCategory category)
        {
            return category.Description.Single(description => description.LocaleId.EqualsIgnoreCase(cultureName));
        }
    }
}
