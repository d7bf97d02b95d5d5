namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;

    using Enterprise.Configuration;
    using Enterprise.Configuration.Subsets.Dlp;

    public abstract partial class PoliciesApplicabilityViewModel<TPolicy, TPolicySubset>
    {
        /// <summary>
        ///     Gets the policies as they are stored now.
        /// </summary>
        /// <returns>The stored policies, in their stored order.</returns>
        protected IEnumerable<TPolicy> GetActualPoliciesList()
        {
            return this.Arguments.RemoteStorage.Load<TPolicySubset>().Items.ToArray();
        }
    }
}
