/*
 * Supplies the DLP update description either as an object or as text.
 */
namespace Enterprise.Configuration.Subsets.Dlp.Updates
{
    public interface IDlpUpdateDescriptionProvider
    {
        DlpUpdateDescription GetDlpUpdateDescription();
        string GetDlpUpdateDescriptionTextOrEmpty();
    }
}
