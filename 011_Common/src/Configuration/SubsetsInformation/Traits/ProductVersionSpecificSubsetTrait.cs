/*
 * Subset trait that only carries an IsUpgradable flag, true unless the constructor is given false,
 * and unchangeable afterwards because the setter is private.
 */
namespace Common.Configuration.SubsetsInformation.Traits {
    using Enterprise.Configuration;
    using Enterprise.Configuration.SubsetTraits;

    public sealed class ProductVersionSpecificSubsetTrait : ISubsetTrait {
        #region Constructors and Destructors

        public ProductVersionSpecificSubsetTrait(bool isUpgradable = true) {
            this.IsUpgradable = isUpgradable;
        }

        #endregion

        #region Public Properties

        public bool IsUpgradable { get; private set; }

        #endregion
    }
}
