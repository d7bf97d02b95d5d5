/*
 * Copies each DLP special-receivers category from the old list subset into a newly created
 * IDlpSpecialReceiversCategory2 in the new list subset. Id, name and both pattern lists are kept,
 * and the old Comments value goes into Comment.
 */
using System;
using Configuration.SecurityForExchange.Dlp;
using Enterprise.Configuration;

namespace Common.Configuration.ConfigurationVersioning.SubsetUpgraders
{
    public sealed class DlpSpecialReceiversCategoryListUpgrader : ISubsetUpgrader
    {
        private readonly SubsetUpgraderTools _upgrader;
        private readonly IObjectCreator _objectCreator;

        public DlpSpecialReceiversCategoryListUpgrader(SubsetUpgraderTools upgrader, IObjectCreator objectCreator)
        {
            _upgrader = upgrader;
            _objectCreator = objectCreator;
        }

        public void UpgradeSubset(ConfigurationUpgrader configurationUpgrader)
        {
            _upgrader.UpgradeSubsetIfNecessary<IDlpSpecialReceiversCategoryListSubset, IDlpSpecialReceiversCategoryListSubset2>((source, target) =>
            {
                foreach (var item in source.Items)
                {
                    // One new item is created per source item, in source order, so the new list
                    // matches the old one in count and order; an empty source list adds nothing to
                    // target.Items.
                    var newItem = _objectCreator.CreateObject<IDlpSpecialReceiversCategory2>();
                    newItem.Id = item.Id;
                    newItem.Name = item.Name;
                    newItem.ExcludedPatterns = item.ExcludedPatterns;
                    newItem.IncludedPatterns = item.IncludedPatterns;
                    newItem.Comment = item.Comments;
                    target.Items.Add(newItem);
                }
            }, configurationUpgrader);
        }

        public Type[] DestinationSubsets
        {
            get { return new[] { typeof(IDlpSpecialReceiversCategoryListSubset2) }; }
        }
    }
}
