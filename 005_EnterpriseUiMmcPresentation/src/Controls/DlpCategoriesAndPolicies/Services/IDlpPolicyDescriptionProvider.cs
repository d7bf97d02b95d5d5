using Enterprise.Configuration.Subsets.Dlp;

namespace Enterprise.Ui.Mmc.Presentation.Controls.DlpCategoriesAndPolicies.Services
{
    /// <summary>
    /// Предоставляет методы определения текстового описания политики.
    /// </summary>
    /// <typeparam name="TPolicy">Тип политики.</typeparam>
    public interface IDlpPolicyDescriptionProvider<in TPolicy>
        where TPolicy : IDlpPolicy
    {
        /// <summary>
        /// Определяет текстовое описание политики.
        /// </summary>
        /// <param name="policy">Политика.</param>
        /// <returns>Текстовое описание политики.</returns>
        string GetDescription(TPolicy policy);
    }
}
